// Stand-in for UnityEngine.Coroutine (Unity 4): a running coroutine, stepped once a frame by the loop until it ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal bool done;
        internal int frame;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.name = name;
            stack.Push(routine);
        }

        /// <summary>
        /// Any other yielded value counts as ready, so it resumes at the next frame's coroutine
        /// pass; Unity resumes WaitForEndOfFrame at the end of the same frame.
        /// </summary>
        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Time.time >= until;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return true;
        }

        internal void Step()
        {
            frame = EngineLoop.frame;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineLoop.Log(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator) { stack.Push((IEnumerator)wait); continue; }
                if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
                return;
            }
        }
    }
}
