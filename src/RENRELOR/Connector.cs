/*
 * Adds a GameObject to PhotonNetwork.SendMonoMessageTargets, the set of objects Photon sends its
 * MonoBehaviour messages to.
 */
using UnityEngine;

namespace RENRELOR
{
    public class Connector : StaticBehaviour, IConnector
    {
        public override StaticType StaticType { get { return StaticType.Connector; } }

        public void AddPhotonMessageTarget(GameObject target)
        {
            PhotonNetwork.SendMonoMessageTargets.Add(target);
        }
    }
}
