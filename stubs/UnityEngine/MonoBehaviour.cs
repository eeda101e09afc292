// Stand-in for Unity's MonoBehaviour: its messages and coroutines are run by the Host.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines run their first step at once; the Host steps the rest.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.awoken = false;
            b.started = false;
            return b;
        }
    }
}
