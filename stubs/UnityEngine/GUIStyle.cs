// Stand-in for Unity's engine (UnityEngine.GUIStyle): a stand-in that holds alignment and normal state; nothing
// is drawn.
namespace UnityEngine
{
    public class GUIStyle
    {
        private readonly GUIStyleState normalState = new GUIStyleState();

        internal GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            normalState.background = other.normalState.background;
        }

        public TextAnchor alignment { get; set; }

        public GUIStyleState normal
        {
            get { return normalState; }
        }
    }
}
