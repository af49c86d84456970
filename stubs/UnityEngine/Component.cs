// Stand-in for Unity's engine (UnityEngine.Component): plain; a component belongs to one GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        /// <summary>
        /// Read-only in this stub; Unity's Component.tag also has a setter that retags the
        /// GameObject.
        /// </summary>
        public string tag
        {
            get { return go.tag; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }

        internal override void DestroyNow()
        {
            MonoBehaviour mb = this as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                mb.SendDestroyMessages();
            }
            go.components.Remove(this);
            destroyed = true;
        }
    }
}
