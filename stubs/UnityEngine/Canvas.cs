// Stand-in for Unity's engine (UnityEngine.Canvas): a stand-in; no rendering, the scale factor is always 1.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor
        {
            get { return 1f; }
        }
    }
}
