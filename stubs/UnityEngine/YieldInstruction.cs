// Stand-in for Unity's engine (UnityEngine.YieldInstruction, WaitForSeconds, WaitForEndOfFrame): plain markers
// that the coroutine runner reads.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
