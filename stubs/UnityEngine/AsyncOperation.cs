// Stand-in for Unity's engine (UnityEngine.AsyncOperation): plain; done when the scene load (or unload) it
// stands for has happened. As a yielded IEnumerator its MoveNext() means "still waiting".
using System.Collections;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction, IEnumerator
    {
        internal bool done;

        internal AsyncOperation(bool done)
        {
            this.done = done;
        }

        public bool isDone
        {
            get { return done; }
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return !done;
        }

        void IEnumerator.Reset()
        {
        }
    }
}
