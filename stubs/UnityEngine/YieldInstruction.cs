// Stand-in for UnityEngine.YieldInstruction (Unity 4): the base of what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
