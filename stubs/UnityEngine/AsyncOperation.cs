// Stand-in for UnityEngine.AsyncOperation (Unity 4): a level load or unload a coroutine can wait on.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
