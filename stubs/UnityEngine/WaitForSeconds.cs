// Stand-in for UnityEngine.WaitForSeconds (Unity 4): a coroutine waits this many seconds of scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
