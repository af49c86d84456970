// Stand-in for Unity's engine (UnityEngine.SceneManagement.Scene, SceneManager): plain, no scene files; a load
// happens at the end of the frame: every scene object is destroyed (OnDisable/OnDestroy sent) and the name
// becomes the active scene's.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName ?? ""; }
        }
    }

    public class SceneManager
    {
        /// <summary>
        /// The active name starts empty and changes only when a load runs; Unity is always in a
        /// loaded scene that has a name.
        /// </summary>
        private static string activeName = "";
        private static string pendingName;
        private static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

        public static Scene GetActiveScene()
        {
            Scene scene;
            scene.sceneName = activeName;
            return scene;
        }

        public static void LoadScene(string sceneName)
        {
            pendingName = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            AsyncOperation operation = new AsyncOperation(false);
            pendingOperations.Add(operation);
            return operation;
        }

        internal static void RunPendingLoad()
        {
            if (pendingName == null)
            {
                return;
            }
            string name = pendingName;
            pendingName = null;
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.destroyed && go.transform.parentT == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            activeName = name;
            foreach (AsyncOperation operation in pendingOperations)
            {
                operation.done = true;
            }
            pendingOperations.Clear();
        }

        internal static void ResetAll()
        {
            activeName = "";
            pendingName = null;
            pendingOperations.Clear();
        }
    }
}
