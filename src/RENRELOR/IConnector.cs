/*
 * Contract of Connector: add a GameObject as a Photon message target.
 */
using UnityEngine;

namespace RENRELOR
{
    public interface IConnector : IStatic
    {
        void AddPhotonMessageTarget(GameObject target);
    }
}
