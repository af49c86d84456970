// Stand-in for the Flurry Analytics Unity SDK's singleton base (Analytics.MonoSingleton<T>): a plain stand-in.
// Instance is the live T in the scene, else a new GameObject named after T with a T added.
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
