// Stand-in for UnityEngine.PlayMode (Unity 4): which animations Animation.Play stops.
namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0, StopAll = 4
    }
}
