// Stand-in for DOTween (DG.Tweening.PathType): paths are Catmull-Rom curves through their waypoints.
namespace DG.Tweening
{
    public enum PathType
    {
        CatmullRom
    }
}
