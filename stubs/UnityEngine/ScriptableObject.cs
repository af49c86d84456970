// Stand-in for Unity's engine (UnityEngine.ScriptableObject): plain data object, not part of any scene.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
