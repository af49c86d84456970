// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.Response): one player reply choice.
namespace PixelCrushers.DialogueSystem
{
    public class Response
    {
        /// <summary>The reply's text (for the host; src reads no member).</summary>
        public string text;

        public Response(string text)
        {
            this.text = text;
        }
    }
}
