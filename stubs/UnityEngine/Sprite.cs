// Stand-in for Unity's engine (UnityEngine.Sprite): a stand-in, plain named asset.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
