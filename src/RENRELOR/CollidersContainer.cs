/*
 * Maps each collider to its unit, so a hit collider can be traced back to the unit it belongs to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Each vehicle's colliders to the vehicle.
    /// </summary>
    public class CollidersContainer : StaticBehaviour, ICollidersContainer
    {
        private readonly Dictionary<Collider, IUnitBehaviour> units = new Dictionary<Collider, IUnitBehaviour>();

        public override StaticType StaticType { get { return StaticType.CollidersContainer; } }

        public void Add(Collider collider, IUnitBehaviour unit)
        {
            // Adding a collider again replaces its unit.
            units[collider] = unit;
        }

        public IUnitBehaviour GetCollider(Collider collider)
        {
            IUnitBehaviour unit;
            // Null is checked first because a Dictionary lookup with a null key throws; null and
            // unknown colliders give null.
            return collider != null && units.TryGetValue(collider, out unit) ? unit : null;
        }
    }
}
