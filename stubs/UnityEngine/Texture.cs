// Stand-in for Unity's engine (UnityEngine.Texture): a stand-in, plain named image asset.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
