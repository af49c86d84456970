// Stand-in for the word-puzzle plug-in (WordGame.SingletonComponent<T>): the one component of type T in the scene.
using UnityEngine;

namespace WordGame
{
    public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>The active component of type T (found once, again after it is destroyed); null if none.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
