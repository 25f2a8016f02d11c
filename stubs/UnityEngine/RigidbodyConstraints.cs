// Stand-in for UnityEngine.RigidbodyConstraints (Unity 4): which axes a rigidbody may not move or turn on.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }
}
