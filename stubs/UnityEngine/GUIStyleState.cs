// Stand-in for Unity's engine (UnityEngine.GUIStyleState): a stand-in that holds its background; nothing is drawn.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }
}
