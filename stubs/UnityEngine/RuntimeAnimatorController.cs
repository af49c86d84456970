// Stand-in for Unity's engine (UnityEngine.RuntimeAnimatorController): a stand-in, plain named asset.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
