// Stand-in for Unity's engine (UnityEngine.Coroutine): plain coroutine runner. A yielded null (or any other
// value) waits one frame; WaitForSeconds waits scaled time; WaitForEndOfFrame waits for the end-of-frame step; a
// yielded IEnumerator (also WWW and AsyncOperation) runs nested until its MoveNext returns false; a yielded
// Coroutine waits for that coroutine to end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Routine
        }

        private static readonly List<Coroutine> running = new List<Coroutine>();

        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private MonoBehaviour owner;
        private string methodName;
        private Wait wait;
        private double resumeAt;
        private int yieldFrame;
        private Coroutine awaited;
        internal bool done;

        private Coroutine()
        {
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.methodName = methodName;
            co.stack.Push(routine);
            running.Add(co);
            co.Step();
            return co;
        }

        /// <summary>Stops the owner's coroutines (those started by that method name, or all when null).</summary>
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running)
            {
                if (ReferenceEquals(co.owner, owner) && (methodName == null || co.methodName == methodName))
                {
                    co.done = true;
                }
            }
        }

        private void Step()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    ResumeWaiters();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    MonoBehaviour.LogException("coroutine " + owner.GetType().Name + "." + (methodName ?? "(IEnumerator)"), e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    wait = Wait.Seconds;
                    resumeAt = Time.now + ((WaitForSeconds)current).seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    wait = Wait.EndOfFrame;
                }
                else if (current is Coroutine)
                {
                    wait = Wait.Routine;
                    awaited = (Coroutine)current;
                }
                else if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                else
                {
                    wait = Wait.Frame;
                }
                return;
            }
        }

        // Coroutines waiting for this one go on at once, as in Unity.
        private void ResumeWaiters()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!co.done && co.wait == Wait.Routine && ReferenceEquals(co.awaited, this)
                    && !co.owner.destroyed && co.owner.go.activeInHierarchy)
                {
                    co.Step();
                }
            }
        }

        /// <summary>Resumes the coroutines whose wait is over: the frame step, or the end-of-frame step.</summary>
        internal static void RunPhase(bool endOfFrame)
        {
            running.RemoveAll(delegate (Coroutine co) { return co.done; });
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                bool ready;
                switch (co.wait)
                {
                    case Wait.EndOfFrame:
                        ready = endOfFrame;
                        break;
                    case Wait.Seconds:
                        ready = !endOfFrame && Time.frameCount > co.yieldFrame && Time.now + 1e-9 >= co.resumeAt;
                        break;
                    case Wait.Routine:
                        ready = !endOfFrame && co.awaited.done;
                        break;
                    default:
                        ready = !endOfFrame && Time.frameCount > co.yieldFrame;
                        break;
                }
                if (ready)
                {
                    co.Step();
                }
            }
        }

        internal static void ResetAll()
        {
            running.Clear();
        }
    }
}
