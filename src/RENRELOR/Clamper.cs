/*
 * Clamps every write through Current or Plus; Percent maps the value to 0..1 and GetByPercent maps
 * a fraction back.
 */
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
            // Bounds come first so the clamp in Current uses them.
            this.min = min;
            this.max = max;
            Current = current;
        }

        public float Min { get { return min; } }
        public float Max { get { return max; } }
        public float Current
        {
            get { return current; }
            // With 10..20, 25 becomes 20 and 5 becomes 10; if min exceeds max, the result is min.
            set { current = Math.Max(min, Math.Min(max, value)); }
        }

        public float Percent
        {
            // Current 15 in 10..20 gives 0.5; a range with max not above min gives 0.
            get { return max > min ? (current - min) / (max - min) : 0; }
        }

        public bool Peaked
        {
            get { return current >= max; }
        }

        public float GetByPercent(float percent)
        {
            // Not clamped: 1.5 over 10..20 gives 25.
            return min + (max - min) * percent;
        }

        public void Plus(float value)
        {
            Current += value;
        }

        public void Refresh()
        {
            current = min;
        }

        public Clamper Clone()
        {
            return new Clamper(current, min, max);
        }
    }
}
