// Stand-in for UnityEngine.TouchPhase (Unity 4): the stage of a touch.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }
}
