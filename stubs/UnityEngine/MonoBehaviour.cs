// Stand-in for Unity's engine (UnityEngine.MonoBehaviour): plain; messages (Awake, Start, Update...) are found
// by reflection on the script's own and base types, private ones included; coroutines and Invoke timers run in
// EngineHost.Frame. An exception thrown by a message is written to standard error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private sealed class InvokeTimer
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float repeatRate;
            internal bool repeating;
            internal bool cancelled;
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<InvokeTimer> timers = new List<InvokeTimer>();

        internal bool hasAwoken;
        internal bool hasStarted;
        // OnEnable was sent and OnDisable not yet.
        internal bool isLive;

        public void Invoke(string methodName, float time)
        {
            timers.Add(new InvokeTimer { owner = this, methodName = methodName, due = Time.now + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeat rate of zero or less is accepted here and then fires once per RunInvokes
            // call, unlike Unity, which throws an exception for a repeat rate that is not larger
            // than a small positive value.
            timers.Add(new InvokeTimer { owner = this, methodName = methodName, due = Time.now + time, repeatRate = repeatRate, repeating = true });
        }

        public void CancelInvoke()
        {
            foreach (InvokeTimer timer in timers)
            {
                if (ReferenceEquals(timer.owner, this))
                {
                    timer.cancelled = true;
                }
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartRoutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Runs the named method (with the value if it takes one parameter) as a coroutine.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = FindMethod(GetType(), methodName, 1);
            object[] args = method != null ? new object[] { value } : new object[0];
            if (method == null)
            {
                method = FindMethod(GetType(), methodName, 0);
            }
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = go.activeInHierarchy ? (IEnumerator)Call(method, args) : null;
            return StartRoutine(routine, methodName);
        }

        private Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return routine == null ? null : Coroutine.Start(this, routine, methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(this, null);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, methodName);
        }

        internal void StopRoutines()
        {
            Coroutine.Stop(this, null);
            CancelInvoke();
        }

        // Sends Awake (first time active), then OnEnable or OnDisable as the live state changes.
        internal void RefreshState()
        {
            if (destroyed)
            {
                return;
            }
            if (go.activeInHierarchy && !hasAwoken)
            {
                hasAwoken = true;
                pendingStart.Add(this);
                SendMessageNow("Awake");
                if (destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool shouldLive = active && enabledFlag;
            if (shouldLive && !isLive)
            {
                isLive = true;
                SendMessageNow("OnEnable");
            }
            else if (!shouldLive && isLive)
            {
                isLive = false;
                SendMessageNow("OnDisable");
            }
            if (!active)
            {
                StopRoutines();
            }
        }

        internal void SendDestroyMessages()
        {
            if (isLive)
            {
                isLive = false;
                SendMessageNow("OnDisable");
            }
            if (hasAwoken)
            {
                SendMessageNow("OnDestroy");
            }
            StopRoutines();
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls the message if this script has it; a returned IEnumerator runs as a coroutine.</summary>
        internal void SendMessageNow(string name, params object[] args)
        {
            MethodInfo method = FindMethod(GetType(), name, args.Length);
            if (method == null)
            {
                return;
            }
            // Any message that returns an IEnumerator becomes a coroutine here, Awake, OnEnable
            // and Update included, unlike Unity, which logs a script error saying such messages
            // cannot be coroutines.
            IEnumerator routine = Call(method, args) as IEnumerator;
            if (routine != null && !destroyed && go.activeInHierarchy)
            {
                Coroutine.Start(this, routine, name);
            }
        }

        private object Call(MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(GetType().Name + "." + method.Name, e.InnerException);
            }
            catch (ArgumentException e)
            {
                LogException(GetType().Name + "." + method.Name, e);
            }
            return null;
        }

        internal static void LogException(string where, Exception e)
        {
            Console.Error.WriteLine("Exception in " + where + ": " + e);
        }

        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb.destroyed)
                    {
                        pendingStart.Remove(mb);
                    }
                    else if (mb.isLive)
                    {
                        pendingStart.Remove(mb);
                        mb.hasStarted = true;
                        any = true;
                        mb.SendMessageNow("Start");
                    }
                }
            }
        }

        /// <summary>Sends the message to every started, enabled script on an active object.</summary>
        internal static void RunPhase(string message)
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null) && mb.hasStarted && mb.isLive && !mb.destroyed)
                    {
                        mb.SendMessageNow(message);
                    }
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (InvokeTimer timer in timers.ToArray())
            {
                if (timer.cancelled)
                {
                    continue;
                }
                if (timer.owner.destroyed)
                {
                    timer.cancelled = true;
                    continue;
                }
                if (timer.due > Time.now + 1e-9)
                {
                    continue;
                }
                if (timer.repeating)
                {
                    timer.due += timer.repeatRate;
                }
                else
                {
                    timer.cancelled = true;
                }
                if (FindMethod(timer.owner.GetType(), timer.methodName, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + timer.owner.GetType().Name + "." + timer.methodName + " couldn't be called.");
                    continue;
                }
                timer.owner.SendMessageNow(timer.methodName);
            }
            timers.RemoveAll(delegate (InvokeTimer timer) { return timer.cancelled; });
        }

        internal static void ResetScripts()
        {
            pendingStart.Clear();
            timers.Clear();
        }
    }
}
