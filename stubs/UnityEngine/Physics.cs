// Stand-in for Unity's engine (UnityEngine.Physics, RaycastHit, LayerMask): plain, no physics; Raycast reports
// the hit the host set (EngineHost.SetRaycastHit) when its collider is enabled on an active object whose layer
// is in the mask. Layer names other than Unity's built-in ones get numbers from 8 up as they are first asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal Vector3 hitPoint;

        public Collider collider
        {
            get { return hitCollider; }
        }

        public Vector3 point
        {
            get { return hitPoint; }
        }
    }

    public struct LayerMask
    {
        private static readonly List<string> layerNames = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        private int mask;

        public int value
        {
            get { return mask; }
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int index = layerNames.IndexOf(layerName);
            if (index < 0 && layerNames.Count < 32)
            {
                layerNames.Add(layerName);
                index = layerNames.Count - 1;
            }
            return index;
        }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast", as in Unity.
        private const int DefaultRaycastLayers = ~(1 << 2);

        internal static bool hasHit;
        internal static RaycastHit hostHit;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            Collider c = hostHit.hitCollider;
            if (hasHit && c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
            {
                hitInfo = hostHit;
                return true;
            }
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
