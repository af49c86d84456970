// Stand-in for Unity's engine (UnityEngine.GUIText, legacy): a stand-in that holds its text; nothing is drawn.
namespace UnityEngine
{
    public sealed class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
