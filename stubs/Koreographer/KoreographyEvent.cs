// Stand-in for Koreographer's event (SonicBloom.Koreo.KoreographyEvent): a working replacement; an event at one sample
// position of the track's audio, with a text payload.
namespace SonicBloom.Koreo
{
    public class KoreographyEvent
    {
        private readonly string textValue;

        /// <summary>Host: an event at startSample (samples of the source clip) carrying textValue.</summary>
        public KoreographyEvent(int startSample, string textValue)
        {
            StartSample = startSample;
            this.textValue = textValue;
        }

        public int StartSample { get; private set; }

        public string GetTextValue()
        {
            return textValue;
        }
    }
}
