// Stand-in for Unity's engine (UnityEngine.RectTransform): plain; anchors and pivot sit at the parent's centre,
// so anchoredPosition is the local position's x and y. AddComponent<RectTransform>() replaces the Transform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }
    }
}
