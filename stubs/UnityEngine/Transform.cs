// Stand-in for Unity's engine (UnityEngine.Transform): plain; keeps local position, rotation and scale and
// derives world values through the parent chain (scale, then rotation, then translation at each level).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.ToWorld(localPos); }
            set { localPos = parentT == null ? value : parentT.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, null) || p.destroyed)
            {
                p = null;
            }
            if (ReferenceEquals(p, parentT))
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = LossyScale();
            if (!ReferenceEquals(parentT, null))
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (!ReferenceEquals(p, null))
            {
                p.children.Add(this);
            }
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = ReferenceEquals(p, null) ? new Vector3(1f, 1f, 1f) : p.LossyScale();
            localScl = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            go.RefreshTree();
        }

        /// <summary>A direct child by name, or a path of names separated by '/'; inactive children too.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.go.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        // A point in this transform's local space, in world space.
        private Vector3 ToWorld(Vector3 point)
        {
            Vector3 p = localRot * Vector3.Scale(localScl, point) + localPos;
            return parentT == null ? p : parentT.ToWorld(p);
        }

        // A world point in this transform's local space.
        private Vector3 ToLocal(Vector3 world)
        {
            Vector3 p = parentT == null ? world : parentT.ToLocal(world);
            Vector3 r = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Divide(r.x, localScl.x), Divide(r.y, localScl.y), Divide(r.z, localScl.z));
        }

        /// <summary>
        /// World scale here is the plain per-axis product of the local scales up the chain,
        /// ignoring rotation, so SetParent keeps it that way; Unity's lossyScale comes from the
        /// world matrix, so a child rotated inside a non-uniformly scaled parent reports different
        /// axes there.
        /// </summary>
        private Vector3 LossyScale()
        {
            return parentT == null ? localScl : Vector3.Scale(parentT.LossyScale(), localScl);
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal override void DestroyNow()
        {
            Debug.LogError("Destroying the transform component is not allowed.");
        }
    }
}
