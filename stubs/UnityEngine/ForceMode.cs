// Stand-in for UnityEngine.ForceMode (Unity 4): how Rigidbody.AddForce applies a force.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5
    }
}
