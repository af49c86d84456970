// Stand-in for DOTween (DG.Tweening.Tweener): the tween that the shortcut methods return.
namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration)
            : base(target, duration)
        {
        }
    }
}
