// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.Subtitle): one line and who says it.
namespace PixelCrushers.DialogueSystem
{
    public class Subtitle
    {
        public CharacterInfo speakerInfo;

        /// <summary>The line's text (for the host; src reads only speakerInfo).</summary>
        public string text;

        public Subtitle(CharacterInfo speakerInfo, string text)
        {
            this.speakerInfo = speakerInfo;
            this.text = text;
        }
    }
}
