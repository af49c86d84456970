// Stand-in for Unity's engine (UnityEngine.Animator): a stand-in that keeps parameters, speed, controller and the
// last state asked for; no animation runs. A trigger set by SetTrigger reads back as true through GetBool.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Created on first use, so a clone made by Instantiate does not share its original's parameters.
        private Dictionary<string, object> parameters;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed { get; set; } = 1f;

        /// <summary>The state name last passed to Play (stand-in record for tests); null before any Play.</summary>
        public string lastPlayedState { get; private set; }

        public void Play(string stateName)
        {
            lastPlayedState = stateName;
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public void SetFloat(string name, float value)
        {
            Set(name, value);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public void SetTrigger(string name)
        {
            Set(name, true);
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        private void Set(string name, object value)
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            parameters[name] = value;
        }

        private T Get<T>(string name)
        {
            object value;
            if (parameters != null && parameters.TryGetValue(name, out value) && value is T)
            {
                return (T)value;
            }
            return default(T);
        }
    }
}
