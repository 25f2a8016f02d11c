// Stand-in for UnityEngine.SendMessageOptions (Unity 4): whether SendMessage needs a receiver.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0, DontRequireReceiver = 1
    }
}
