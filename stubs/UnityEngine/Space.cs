// Stand-in for UnityEngine.Space (Unity 4): the frame a transform operation works in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0, Self = 1
    }
}
