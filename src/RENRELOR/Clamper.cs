using System;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// A value kept between Min and Max.
    /// </summary>
    [Serializable]
    public class Clamper
    {
        [SerializeField]
        private float min;
        [SerializeField]
        private float max = float.MaxValue;
        [SerializeField]
        private float current;

        public Clamper()
        {
        }

        public Clamper(float current, float min, float max)
        {
            this.min = min;
            this.max = max;
            Current = current;
        }

        public float Min { get { return min; } }
        public float Max { get { return max; } }
        public float Current
        {
            get { return current; }
            set { current = Math.Max(min, Math.Min(max, value)); }
        }

        public Clamper Clone()
        {
            return new Clamper(current, min, max);
        }
    }
}
