// Stand-in for UnityEngine.Gyroscope (Unity 4): no sensor here; the device never turns.
namespace UnityEngine
{
    public class Gyroscope
    {
        public Vector3 rotationRate { get { return Vector3.zero; } }
    }
}
