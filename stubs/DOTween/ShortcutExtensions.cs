// Stand-in for DOTween's shortcut tweens: moves a scroll position over the duration (at once for 0).
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Returns nothing here, unlike DOTween, which returns a Tweener that can be killed or
        /// chained.
        /// </summary>
        public static void DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            if (duration <= 0)
            {
                target.horizontalNormalizedPosition = endValue;
                return;
            }
            target.StartCoroutine(Tween(target, endValue, duration));
        }

        static IEnumerator Tween(ScrollRect target, float endValue, float duration)
        {
            float start = target.horizontalNormalizedPosition;
            for (float t = 0; t < duration; )
            {
                yield return null;
                t += Time.deltaTime;
                target.horizontalNormalizedPosition = Mathf.Lerp(start, endValue, t / duration);
            }
        }
    }
}
