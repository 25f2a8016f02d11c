// Stand-in for UnityEngine.NavMeshAgent (Unity 4): steering settings and a destination; each frame it moves its transform straight toward the destination at its speed.
namespace UnityEngine
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float baseOffset;
        public bool updateRotation = true;
        public int walkableMask = -1;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public Vector3 destination { get; private set; }
        public Vector3 velocity { get; private set; }
        bool stopped, hasPath;

        public NavMeshAgent() { EngineParts.Ensure(); }

        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        /// <summary>
        /// The stopUpdates argument is ignored in this stub; in Unity, true also stops the agent's
        /// position updates.
        /// </summary>
        public void Stop(bool stopUpdates = false) { stopped = true; velocity = Vector3.zero; }
        public void Resume() { stopped = false; }
        /// <summary>
        /// Always reports an unblocked line in this stub; Unity traces along the nav mesh and
        /// returns true when an edge blocks the way.
        /// </summary>
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(transform.position, targetPosition), hit = false };
            return false;
        }

        internal void Tick(float dt)
        {
            if (!enabled || stopped || !hasPath || dt <= 0f) return;
            Transform t = transform;
            Vector3 from = t.position, to = destination - from;
            if (to.magnitude <= stoppingDistance || to.sqrMagnitude < 1e-8f) { velocity = Vector3.zero; hasPath = false; return; }
            Vector3 next = Vector3.MoveTowards(from, destination, speed * dt);
            t.position = next;
            velocity = (next - from) / dt;
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) t.rotation = Quaternion.LookRotation(flat);
        }
    }
}
