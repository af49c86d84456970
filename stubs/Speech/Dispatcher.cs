// Stand-in for the Android Ultimate Plugin's main-thread dispatcher (AUP.Dispatcher): a plain stand-in.
// Queued actions run on the engine's next frame, from a frame hook (see SpeechFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AUP
{
    public class Dispatcher : MonoBehaviour
    {
        private static Dispatcher instance;
        private static readonly Queue<Action> queue = new Queue<Action>();

        public static Dispatcher GetInstance()
        {
            SpeechFrame.Ensure();
            if (instance == null)
            {
                instance = new GameObject("Dispatcher").AddComponent<Dispatcher>();
            }
            return instance;
        }

        public void InvokeAction(Action fn)
        {
            lock (queue)
            {
                queue.Enqueue(fn);
            }
        }

        // Runs the actions that were queued before this call; actions they queue wait for the next frame. An exception is
        // logged (as the engine logs one from Update) and the next action runs.
        internal static void RunQueued()
        {
            int count;
            lock (queue)
            {
                count = queue.Count;
            }
            for (int i = 0; i < count; i++)
            {
                Action action;
                lock (queue)
                {
                    action = queue.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    MonoBehaviour.LogException("AUP.Dispatcher action", e);
                }
            }
        }

        internal static void ResetState()
        {
            instance = null;
            lock (queue)
            {
                queue.Clear();
            }
        }
    }
}
