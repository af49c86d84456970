// Stand-in for DOTween (DG.Tweening.DOTween): only the gizmo flag src sets; it has no effect here.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool drawGizmos;
    }
}
