// Stand-in for UnityEngine.ObstacleAvoidanceType (Unity 4): the NavMeshAgent's obstacle avoidance quality.
namespace UnityEngine
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4
    }
}
