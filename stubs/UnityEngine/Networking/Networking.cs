// Stand-in for Unity's engine (namespace UnityEngine.Networking): empty; src only imports the namespace.
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace
    {
    }
}
