// Stand-in for Koreographer's event callback (SonicBloom.Koreo.KoreographyEventCallback): a working replacement.
namespace SonicBloom.Koreo
{
    public delegate void KoreographyEventCallback(KoreographyEvent koreoEvent);
}
