// Stand-in for Unity UI (UnityEngine.UI.MaskableGraphic): a stand-in, plain base of Image and Text.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
