// Stand-in for Unity's engine (UnityEngine.GameObject): plain; keeps the scene's objects and sends the
// activation messages (Awake, OnEnable, OnDisable) as active-in-hierarchy states change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Scene objects in creation order; assets (prefabs) are not in it.
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool inScene;
        private bool dying;
        private string tagName = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
            this.inScene = inScene;
            if (inScene)
            {
                scene.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentT;
                return inScene && activeFlag && (ReferenceEquals(parent, null) || parent.go.activeInHierarchy);
            }
        }

        /// <summary>
        /// Any int is accepted here; Unity only takes layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is stored as the tag; Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag
        {
            get { return tagName; }
            set { tagName = value; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return MakeRectTransform();
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (required.requiredType != null && GetComponent(required.requiredType) == null)
                {
                    AddComponent(required.requiredType);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                mb.RefreshState();
            }
            return c;
        }

        // Unity UI objects carry a RectTransform in place of the Transform.
        private Transform MakeRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform)
            {
                return old;
            }
            RectTransform t = new RectTransform();
            t.go = this;
            t.localPos = old.localPos;
            t.localRot = old.localRot;
            t.localScl = old.localScl;
            t.parentT = old.parentT;
            if (!ReferenceEquals(old.parentT, null))
            {
                List<Transform> siblings = old.parentT.children;
                siblings[siblings.IndexOf(old)] = t;
            }
            foreach (Transform child in old.children)
            {
                child.parentT = t;
                t.children.Add(child);
            }
            old.children.Clear();
            old.destroyed = true;
            components[0] = t;
            return t;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>Components on this object and its descendants (depth first), active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Subtree lists objects level by level (the object, then all its children, then all
            // grandchildren), so components come back in that order, where Unity goes depth first.
            List<T> found = new List<T>();
            foreach (GameObject go in Subtree())
            {
                if (go.ActiveSelfChain())
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        private bool ActiveSelfChain()
        {
            Transform parent = transform.parentT;
            return activeFlag && (ReferenceEquals(parent, null) || parent.go.ActiveSelfChain());
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
            {
                return;
            }
            activeFlag = value;
            RefreshTree();
        }

        /// <summary>Calls the method on every MonoBehaviour of this object that has it (with 0 or 1 parameter).</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.destroyed)
                {
                    continue;
                }
                if (MonoBehaviour.FindMethod(mb.GetType(), methodName, 1) != null)
                {
                    mb.SendMessageNow(methodName, value);
                }
                else
                {
                    mb.SendMessageNow(methodName);
                }
            }
        }

        /// <summary>
        /// Only the plain name is compared; Unity also accepts a path such as "Parent/Child" and
        /// follows it down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene)
            {
                if (go.activeInHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// An unknown tag gives an empty array here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in scene)
            {
                if (go.activeInHierarchy && go.tagName == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        // This object and its descendants, parents first.
        internal List<GameObject> Subtree()
        {
            List<GameObject> list = new List<GameObject>();
            list.Add(this);
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    list.Add(child.go);
                }
            }
            return list;
        }

        internal void RefreshTree()
        {
            foreach (GameObject go in Subtree())
            {
                go.Refresh();
            }
        }

        internal void Refresh()
        {
            if (dying || destroyed)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    mb.RefreshState();
                }
            }
        }

        /// <summary>Sends a message to every MonoBehaviour of this object that has the method.</summary>
        internal void SendToAll(string methodName, params object[] args)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && !mb.destroyed)
                {
                    mb.SendMessageNow(methodName, args);
                }
            }
        }

        internal override void DestroyNow()
        {
            if (dying)
            {
                return;
            }
            List<GameObject> tree = Subtree();
            foreach (GameObject go in tree)
            {
                go.dying = true;
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null))
                    {
                        mb.SendDestroyMessages();
                    }
                }
            }
            Transform parent = transform.parentT;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Remove(transform);
                transform.parentT = null;
            }
            foreach (GameObject go in tree)
            {
                go.MarkDestroyed();
            }
            scene.RemoveAll(delegate (GameObject go) { return go.destroyed; });
        }

        // Destroyed without messages (also used by EngineHost.Reset).
        internal void MarkDestroyed()
        {
            destroyed = true;
            inScene = false;
            foreach (Component c in components)
            {
                c.destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    mb.StopRoutines();
                }
            }
        }

        // Turns a scene hierarchy into an asset (a prefab): out of the scene, no messages.
        internal void MakeAsset()
        {
            foreach (GameObject go in Subtree())
            {
                go.inScene = false;
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null))
                    {
                        mb.isLive = false;
                        mb.StopRoutines();
                    }
                }
            }
            scene.RemoveAll(delegate (GameObject go) { return !go.inScene; });
        }
    }
}
