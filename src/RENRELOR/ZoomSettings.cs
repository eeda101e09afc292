/*
 * Bundles zoom tuning for the inspector: Unity serializes the private fields so they can be edited
 * there, while code gets read-only getters. The constructor sets the same fields for values built
 * in code, and nothing here changes them afterwards.
 */
using System;
using UnityEngine;

namespace RENRELOR
{
    [Serializable]
    public class ZoomSettings
    {
        [SerializeField]
        private Clamper constraints;
        [SerializeField]
        private float power;
        [SerializeField]
        private float fovChangeSpeed;
        [SerializeField]
        private float turretIndicationSqrDistance;

        public ZoomSettings(Clamper constraints, float power, float fovChangeSpeed, float turretIndicationSqrDistance)
        {
            this.constraints = constraints;
            this.power = power;
            this.fovChangeSpeed = fovChangeSpeed;
            this.turretIndicationSqrDistance = turretIndicationSqrDistance;
        }

        public Clamper Constraints { get { return constraints; } }
        public float Power { get { return power; } }
        public float FOVChangeSpeed { get { return fovChangeSpeed; } }
        public float TurretIndicationSqrDistance { get { return turretIndicationSqrDistance; } }
    }
}
