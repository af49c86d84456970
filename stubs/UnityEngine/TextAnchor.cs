// Stand-in for Unity's engine (UnityEngine.TextAnchor): plain enum.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        LowerCenter = 7
    }
}
