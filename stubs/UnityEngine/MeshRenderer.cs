// Stand-in for Unity's engine (UnityEngine.MeshRenderer): a stand-in, plain renderer; no rendering.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
