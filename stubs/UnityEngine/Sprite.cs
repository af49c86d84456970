// Stand-in for Unity's engine (UnityEngine.Sprite): a stand-in, plain named asset.
// Bounds, in the sprite's own units, are a unit box at its pivot.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, Vector3.one); }
        }
    }
}
