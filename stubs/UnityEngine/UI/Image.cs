// Stand-in for Unity UI (UnityEngine.UI.Image): a stand-in that holds its sprite; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
}
