// Stand-in for Unity's engine (UnityEngine.Gizmos): a stand-in; editor gizmos are never drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
