// Stand-in for Unity's engine (UnityEngine.AudioBehaviour): a stand-in, plain base of AudioSource.
namespace UnityEngine
{
    public class AudioBehaviour : Behaviour
    {
    }
}
