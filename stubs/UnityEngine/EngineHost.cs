// Stand-in for Unity's engine: the host's part (UnityEngine.EngineHost is not a Unity type). A stand-in that
// runs frames, resets the engine's state for tests and delivers what the real engine would compute: input,
// clicks and pointer events, physics messages and raycast hits, prefabs. EngineHost.Media.cs holds the media part.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        private static readonly List<Action> frameHooks = new List<Action>();
        private static readonly List<Action> resetHooks = new List<Action>();

        /// <summary>The last URL Application.OpenURL was asked to open (null after Reset).</summary>
        public static string OpenedURL { get; internal set; }

        /// <summary>What Application.productName reports ("" after Reset).</summary>
        public static string ProductName { get; set; } = "";

        /// <summary>What Application.identifier reports ("" after Reset).</summary>
        public static string Identifier { get; set; } = "";

        public static Vector3 MousePosition
        {
            get { return Input.mouse; }
            set { Input.mouse = value; }
        }

        /// <summary>What EventSystem.current.IsPointerOverGameObject reports.</summary>
        public static bool PointerOverUI { get; set; }

        /// <summary>Hooks run once per frame, in registration order, after OnGUI; they survive Reset.</summary>
        public static void AddFrameHook(Action hook)
        {
            frameHooks.Add(hook);
        }

        /// <summary>Hooks run by Reset, in registration order; they survive Reset.</summary>
        public static void AddResetHook(Action hook)
        {
            resetHooks.Add(hook);
        }

        /// <summary>
        /// One frame: time advances (scaled by Time.timeScale); pending Start calls; FixedUpdate; Update;
        /// coroutines; Invoke timers; LateUpdate; OnGUI; frame hooks; WaitForEndOfFrame coroutines; end-of-frame
        /// destroys and scene loads; input "down" flags cleared.
        /// </summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            MonoBehaviour.RunStarts();
            MonoBehaviour.RunPhase("FixedUpdate");
            MonoBehaviour.RunPhase("Update");
            Coroutine.RunPhase(false);
            MonoBehaviour.RunInvokes();
            MonoBehaviour.RunPhase("LateUpdate");
            MonoBehaviour.RunPhase("OnGUI");
            foreach (Action hook in frameHooks.ToArray())
            {
                try
                {
                    hook();
                }
                catch (Exception e)
                {
                    MonoBehaviour.LogException("frame hook", e);
                }
            }
            Coroutine.RunPhase(true);
            Object.RunPendingDestroys();
            SceneManager.RunPendingLoad();
            Input.EndFrame();
        }

        /// <summary>Runs frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            double end = Time.unscaledNow + seconds - 1e-6;
            while (Time.unscaledNow < end)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Destroys every object at once (no messages) and clears PlayerPrefs, prefabs, input, the raycast hit,
        /// the active scene name, Time, ProductName and Identifier; reseeds Random (0); then runs the reset hooks.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene)
            {
                go.MarkDestroyed();
            }
            GameObject.scene.Clear();
            Object.ClearPendingDestroys();
            Coroutine.ResetAll();
            MonoBehaviour.ResetScripts();
            PlayerPrefs.DeleteAll();
            Resources.ResetAll();
            Input.ResetAll();
            Physics.hasHit = false;
            Physics.hostHit = default(RaycastHit);
            PointerOverUI = false;
            EventSystem.ResetCurrent();
            SceneManager.ResetAll();
            Time.ResetAll();
            Random.Reseed(0);
            ProductName = "";
            Identifier = "";
            OpenedURL = null;
            foreach (Action hook in resetHooks.ToArray())
            {
                hook();
            }
        }

        /// <summary>GetMouseButton while held; GetMouseButtonDown during the next frame after it goes down.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            Input.SetButton(button, down);
        }

        /// <summary>GetKeyDown(key) (and GetKeyDown("escape")-style names) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches ?? new Touch[0];
        }

        /// <summary>OnMouseDown, the EventTrigger PointerClick entries, and onClick of an enabled interactable Button.</summary>
        public static void Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            go.SendToAll("OnMouseDown");
            Pointer(go, EventTriggerType.PointerClick);
            UI.Button button = go.GetComponent<UI.Button>();
            if (button != null && button.enabled && button.interactable)
            {
                button.onClick.Invoke();
            }
        }

        /// <summary>Invokes the object's EventTrigger entries of that type with a BaseEventData.</summary>
        public static void Pointer(GameObject go, EventTriggerType type)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            BaseEventData data = new BaseEventData(EventSystem.current);
            foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
            {
                foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                {
                    if (entry.eventID == type && entry.callback != null)
                    {
                        entry.callback.Invoke(data);
                    }
                }
            }
        }

        public static void TriggerEnter(GameObject target, Collider other)
        {
            target.SendToAll("OnTriggerEnter", other);
        }

        public static void TriggerEnter2D(GameObject target, Collider2D other)
        {
            target.SendToAll("OnTriggerEnter2D", other);
        }

        public static void CollisionEnter2D(GameObject target, Collision2D collision)
        {
            target.SendToAll("OnCollisionEnter2D", collision);
        }

        /// <summary>Physics.Raycast reports this hit (when the collider is enabled on an active object in the mask).</summary>
        public static void SetRaycastHit(Collider collider, Vector3 point)
        {
            Physics.hasHit = true;
            Physics.hostHit = new RaycastHit { hitCollider = collider, hitPoint = point };
        }

        public static void ClearRaycastHit()
        {
            Physics.hasHit = false;
            Physics.hostHit = default(RaycastHit);
        }

        /// <summary>Makes the object (and its children) an asset that Resources.Load(path) returns; it leaves the scene.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Resources.Register(path, prefab);
        }
    }
}
