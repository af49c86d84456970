// Stand-in for Unity's engine (UnityEngine.Object): plain; destroyed objects compare equal to null.
// Instantiate clones a GameObject hierarchy: each component's fields are copied (Object references remapped into
// the clone; arrays, List<T> and [Serializable] classes copied deep; other classes by reference); delegates,
// [NonSerialized] fields and other System collections (Dictionary...) keep the new instance's constructor values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Destroy/Destroy(t) requests, carried out at the end of the frame whose scaled time reaches `due`.
        private static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();

        private static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform)
        };

        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        internal static void RunPendingDestroys()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<Object> due = new List<Object>();
                pendingDestroys.RemoveAll(delegate (KeyValuePair<Object, double> p)
                {
                    if (p.Value > Time.now + 1e-9)
                    {
                        return false;
                    }
                    due.Add(p.Key);
                    return true;
                });
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object obj in due)
                {
                    DestroyImmediate(obj);
                }
            }
        }

        internal static void ClearPendingDestroys()
        {
            pendingDestroys.Clear();
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = FindAll(type);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>Objects of the type on active scene objects; the array's element type is `type`.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = FindAll(type);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])(object)result;
        }

        private static List<Object> FindAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        private static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (ReferenceEquals(source, null))
            {
                // Objects that are neither GameObject nor Component get a shallow MemberwiseClone
                // in this stub, so their arrays, lists and class fields stay shared with the
                // original, unlike Unity, which copies the serialized fields into the new
                // instance.
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> clones = new List<GameObject>();
            GameObject root = CloneTree(source, null, map, clones);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = place ? position : source.transform.position;
            root.transform.localRotation = place ? rotation : source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            foreach (GameObject go in clones)
            {
                go.inScene = true;
                GameObject.scene.Add(go);
            }
            foreach (GameObject go in clones)
            {
                go.Refresh();
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> clones)
        {
            GameObject go = new GameObject(source.name, false);
            clones.Add(go);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeFlag = source.activeFlag;
            map[source] = go;
            if (source.transform is RectTransform)
            {
                go.AddComponent(typeof(RectTransform));
            }
            Transform t = go.transform;
            Transform st = source.transform;
            t.localPos = st.localPos;
            t.localRot = st.localRot;
            t.localScl = st.localScl;
            map[st] = t;
            if (!ReferenceEquals(parent, null))
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                if (c is Behaviour)
                {
                    ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.go, t, map, clones);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object copy;
                    // Private fields without [SerializeField], auto-property backing fields
                    // included, are copied too in this stub, unlike Unity, whose clone leaves them
                    // at the values set by the new instance's field initializers and constructor.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && TryCopy(f.GetValue(source), f.FieldType, map, depth, out copy))
                    {
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        // False when the value's kind is not copied (the target keeps its constructor value).
        private static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            Type type = value == null ? declared : value.GetType();
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            if (type.IsValueType || type == typeof(string))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || depth > 10)
            {
                return false;
            }
            if (type.IsArray)
            {
                if (type.GetArrayRank() != 1)
                {
                    return false;
                }
                if (value == null)
                {
                    return true;
                }
                Array source = (Array)value;
                Type element = type.GetElementType();
                Array result = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    if (TryCopy(source.GetValue(i), element, map, depth + 1, out item))
                    {
                        result.SetValue(item, i);
                    }
                }
                copy = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null)
                {
                    return true;
                }
                Type element = type.GetGenericArguments()[0];
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object entry in (IList)value)
                {
                    object item;
                    result.Add(TryCopy(entry, element, map, depth + 1, out item) ? item : null);
                }
                copy = result;
                return true;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal))
            {
                return false;
            }
            // A null [Serializable] class field stays null and a non-[Serializable] class value is
            // shared with the original here, unlike Unity, whose serializer gives the clone a
            // fresh instance for the first and leaves the second at its initializer value.
            if (value == null || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return true;
            }
            object fresh = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, fresh, map, depth + 1);
            copy = fresh;
            return true;
        }
    }
}
