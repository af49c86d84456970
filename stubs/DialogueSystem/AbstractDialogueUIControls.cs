// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.AbstractDialogueUIControls): the panels
// of a dialogue UI.
namespace PixelCrushers.DialogueSystem
{
    public abstract class AbstractDialogueUIControls
    {
        public abstract AbstractUISubtitleControls NPCSubtitle { get; }

        public abstract AbstractUISubtitleControls PCSubtitle { get; }
    }
}
