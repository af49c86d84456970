// Stand-in for Unity UI (UnityEngine.UI.Text): a stand-in that holds its text; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
    }
}
