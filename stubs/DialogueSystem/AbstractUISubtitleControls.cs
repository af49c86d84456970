// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.AbstractUISubtitleControls): a subtitle panel.
namespace PixelCrushers.DialogueSystem
{
    public abstract class AbstractUISubtitleControls
    {
        public virtual void Hide()
        {
        }

        public abstract void ShowSubtitle(Subtitle subtitle);
    }
}
