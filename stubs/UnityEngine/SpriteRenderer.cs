// Stand-in for Unity's engine (UnityEngine.SpriteRenderer): a stand-in that holds its sprite; no rendering.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
