// Stand-in for DOTween (DG.Tweening.Sequence): what DOJump returns; it runs like any other tween here.
namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal Sequence(UnityEngine.Object target, float duration)
            : base(target, duration)
        {
        }
    }
}
