// Stand-in for Unity's engine (UnityEngine.GUISkin): a stand-in that holds its box style; nothing is drawn.
namespace UnityEngine
{
    public sealed class GUISkin : ScriptableObject
    {
        private readonly GUIStyle boxStyle = new GUIStyle();

        public GUIStyle box
        {
            get { return boxStyle; }
        }
    }
}
