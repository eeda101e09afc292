/*
 * Holds the latest value per axis for one input sender, keyed by the axis enum's integer value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class InputLogger {

        private InputSender sender;
        private Dictionary<int, float> axis;

        public InputSender Sender { get { return sender; } }
        public Dictionary<int, float> Axis { get { if (axis == null) axis = new Dictionary<int, float>(); return axis; } }

        public InputLogger(InputSender sender)
        {
            this.sender = sender;
        }

        public void SetAxis(Axis axis, float value)
        {
            int a = (int)axis;
            // Overwrites any earlier value for the axis.
            Axis[a] = value;
        }

        public float GetAxis(Axis axis)
        {
            float value = 0;
            int a = (int)axis;

            // An axis never set reads as 0, since TryGetValue yields the default on a miss.
            if (!Axis.TryGetValue(a, out value))
            {
               
            }
            return value;
        }

    }
}
