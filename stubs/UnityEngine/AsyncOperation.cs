// Stand-in for Unity's AsyncOperation: a coroutine that yields it waits until it is done.
using System;
using System.Collections;

namespace UnityEngine
{
    public class AsyncOperation : IEnumerator
    {
        readonly Func<bool> finished;

        internal AsyncOperation(Func<bool> finished)
        {
            this.finished = finished;
        }

        public bool isDone { get { return finished(); } }
        public object Current { get { return null; } }
        public bool MoveNext() { return !isDone; }
        public void Reset() { }
    }
}
