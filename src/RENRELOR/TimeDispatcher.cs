/*
 * Only one slow motion runs at a time: the running coroutine is both the busy flag and the handle
 * that StopSlomo needs. All timing is counted in unscaled seconds, so the slowdown does not
 * stretch its own fades and hold.
 */
using System.Collections;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Slow motion: the time scale eases down, holds, and eases back, in real time. Its subscribers
    /// (the main camera among them) get SlomoStateChanged Full while it holds and None at the end.
    /// </summary>
    public class TimeDispatcher : StaticBehaviour, ITimeDispatcher
    {
        private Coroutine slomoRoutine;

        public override StaticType StaticType { get { return StaticType.TimeDispatcher; } }

        private void Start()
        {
            AddSubscriber(StaticType.MainCamera.Instance());
        }

        public bool Slomo(float timeScale, float fadeIn, float duration, float fadeOut)
        {
            // A second request while one runs is refused with false, not queued or restarted.
            if (slomoRoutine != null) return false;
            slomoRoutine = StartCoroutine(SlomoRoutine(timeScale, fadeIn, duration, fadeOut));
            return true;
        }

        public void StopSlomo()
        {
            if (slomoRoutine == null) return;
            StopCoroutine(slomoRoutine);
            // Stopping midway jumps straight to normal speed and still sends None, even if Full
            // was never sent.
            Finish();
        }

        private IEnumerator SlomoRoutine(float timeScale, float fadeIn, float duration, float fadeOut)
        {
            yield return Fade(1, timeScale, fadeIn);
            Event(Message.SlomoStateChanged, SlomoState.Full);
            for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
            {
                yield return null;
            }
            yield return Fade(timeScale, 1, fadeOut);
            Finish();
        }

        private IEnumerator Fade(float from, float to, float seconds)
        {
            for (float t = 0; t < seconds; t += Time.unscaledDeltaTime)
            {
                // Example: from 1 to 0.2 over 0.5 s, at t = 0.25 the scale is 0.6. With seconds 0
                // the loop is skipped and the end scale is set at once.
                Time.timeScale = Mathf.Lerp(from, to, t / seconds);
                yield return null;
            }
            Time.timeScale = to;
        }

        private void Finish()
        {
            slomoRoutine = null;
            Time.timeScale = 1;
            Event(Message.SlomoStateChanged, SlomoState.None);
        }
    }
}
