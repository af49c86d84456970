// Stand-in for Unity's engine (UnityEngine.TextureFormat): plain enum.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
