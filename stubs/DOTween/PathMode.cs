// Stand-in for DOTween (DG.Tweening.PathMode): kept for the signatures; the stand-in does not orient along paths.
namespace DG.Tweening
{
    public enum PathMode
    {
        Ignore,
        Full3D
    }
}
