/*
 * Each Play restarts the shake as a coroutine on the given owner, so one tweener shakes one
 * transform at a time. The serialized fields let the inspector set duration and amplitude, and the
 * constructor sets them from code.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Shakes a transform's local position, fading out over the duration, then puts it back.
    /// </summary>
    [Serializable]
    public class TransformTweener
    {
        [SerializeField]
        private float duration = 0.3f;
        [SerializeField]
        private float amplitude = 0.2f;

        private Coroutine routine;
        private Transform shaken;
        private Vector3 start;

        public TransformTweener(float duration, float amplitude)
        {
            this.duration = duration;
            this.amplitude = amplitude;
        }

        public void Play(MonoBehaviour owner, Transform target)
        {
            // A running shake is stopped and its transform put back first; otherwise the old
            // transform would stay displaced, and a replay on the same transform would record a
            // shaken start.
            if (routine != null)
            {
                owner.StopCoroutine(routine);
                shaken.localPosition = start;
            }
            shaken = target;
            start = target.localPosition;
            routine = owner.StartCoroutine(Shake());
        }

        private IEnumerator Shake()
        {
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                // The range shrinks linearly: with amplitude 0.2, duration 0.3 and t 0.15, offsets
                // fall within ±0.1 on x and y, and z never moves.
                float power = amplitude * (1 - t / duration);
                shaken.localPosition = start + new Vector3(UnityEngine.Random.Range(-power, power), UnityEngine.Random.Range(-power, power), 0);
                yield return null;
            }
            shaken.localPosition = start;
            routine = null;
        }
    }
}
