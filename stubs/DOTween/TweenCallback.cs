// Stand-in for DOTween (DG.Tweening.TweenCallback): the callback delegate of OnComplete/OnStepComplete.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
