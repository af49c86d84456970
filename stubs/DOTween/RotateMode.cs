// Stand-in for DOTween (DG.Tweening.RotateMode): FastBeyond360 turns through the full Euler difference.
namespace DG.Tweening
{
    public enum RotateMode
    {
        FastBeyond360
    }
}
