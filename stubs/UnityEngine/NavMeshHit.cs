// Stand-in for UnityEngine.NavMeshHit (Unity 4): the result of a nav mesh query.
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }
}
