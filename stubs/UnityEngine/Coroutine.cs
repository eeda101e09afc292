// Stand-in for Unity's Coroutine: an iterator that the Host resumes frame by frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal bool endOfFrame;
        internal Coroutine waitingFor;
        internal int lastFrame;
        internal bool done;

        internal void Advance()
        {
            lastFrame = Time.frameCount;
            endOfFrame = false;
            waitingFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    stack.Push((IEnumerator)yielded);
                    continue;
                }
                if (yielded is Coroutine) waitingFor = (Coroutine)yielded;
                else if (yielded is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)yielded).seconds;
                else if (yielded is WaitForEndOfFrame) endOfFrame = true;
                return;
            }
            done = true;
        }

        internal bool Ready(bool atEndOfFrame)
        {
            if (done || lastFrame == Time.frameCount && !atEndOfFrame) return false;
            if (atEndOfFrame != endOfFrame) return false;
            if (waitingFor != null && !waitingFor.done) return false;
            return Time.time + 1e-4f >= resumeAt;
        }
    }
}
