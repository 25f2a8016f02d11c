// Stand-in for UnityEngine.AudioRolloffMode (Unity 4): how an audio source fades with distance.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0, Linear = 1, Custom = 2
    }
}
