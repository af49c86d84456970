// Stand-in for Unity's engine (UnityEngine.GUILayoutOption): a stand-in, plain layout option; nothing is laid out.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }
}
