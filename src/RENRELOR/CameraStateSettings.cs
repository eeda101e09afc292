/*
 * Camera settings for one CameraState: control sensitivity per axis, field of view and a layer
 * mask. The private fields carry SerializeField so Unity serializes them and shows them in the
 * Inspector; code can set them only through the constructor.
 */
using System;
using UnityEngine;

namespace RENRELOR
{
    [Serializable]
    public class CameraStateSettings
    {
        [SerializeField]
        private CameraState state;
        [SerializeField]
        private Vector2 controlSensitivity;
        [SerializeField]
        private float fov;
        [SerializeField]
        private LayerMask mask;

        public CameraStateSettings(CameraState state, Vector2 controlSensitivity, float fov, LayerMask mask)
        {
            this.state = state;
            this.controlSensitivity = controlSensitivity;
            this.fov = fov;
            this.mask = mask;
        }

        public CameraState State { get { return state; } }
        public Vector2 ControlSensitivity { get { return controlSensitivity; } }
        public float FOV { get { return fov; } }
        public LayerMask Mask { get { return mask; } }
    }
}
