// Stand-in for Unity's engine (UnityEngine.Material): a stand-in that holds its main texture; no rendering.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
}
