// Stand-in for UnityEngine.NavMeshObstacle (Unity 4): an obstacle's size for agents; agents here do not avoid anything.
namespace UnityEngine
{
    public sealed class NavMeshObstacle : Behaviour
    {
        public float radius = 0.5f;
        public float height = 2f;
    }
}
