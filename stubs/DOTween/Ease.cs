// Stand-in for DOTween (DG.Tweening.Ease): the few ease curves the stand-in computes.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutSine
    }
}
