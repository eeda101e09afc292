/*
 * Contract of CollidersContainer: register a collider's unit, then look it up.
 */
using UnityEngine;

namespace RENRELOR
{
    public interface ICollidersContainer : IStatic
    {
        void Add(Collider collider, IUnitBehaviour unit);
        IUnitBehaviour GetCollider(Collider collider);
    }
}
