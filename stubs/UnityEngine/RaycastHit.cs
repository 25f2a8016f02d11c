// Stand-in for UnityEngine.RaycastHit (Unity 4): what a physics ray query hit; filled by Physics.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }
}
