using System;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Casts from the rig's origin back toward the camera and tells how far the camera must come
    /// in so that nothing stands between it and the vehicle.
    /// </summary>
    [Serializable]
    public class CameraCaster
    {
        [SerializeField]
        private Transform origin;
        [SerializeField]
        private LayerMask mask;

        private float lastDistance;

        public CameraCaster(Transform origin, LayerMask mask)
        {
            this.origin = origin;
            this.mask = mask;
        }

        public float Cast(float axisX, float distance, bool skip)
        {
            lastDistance = distance;
            RaycastHit hit;
            if (skip || origin == null || !Physics.Raycast(origin.position, -origin.forward, out hit, distance, mask)) return 0;
            lastDistance = hit.distance;
            return distance - hit.distance;
        }

        public void Draw()
        {
            if (origin == null) return;
            Gizmos.DrawLine(origin.position, origin.position - origin.forward * lastDistance);
        }
    }
}
