// Stand-in for the Unity engine's navigation (UnityEngine.AI), kept plain: the whole floor is
// walkable, a path asked for is ready in the agent step of the next frame, an agent walks straight
// across the floor (keeping its height) to its destination, and sampling answers with the given point.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3 destination, requested;
        bool hasPath, askedThisFrame;
        float distanceBeforeAsking;

        /// <summary>True from SetDestination until the path is ready; until then remainingDistance keeps its old value.</summary>
        public bool pathPending { get; private set; }

        public float remainingDistance => pathPending ? distanceBeforeAsking
            : hasPath ? Vector3.Distance(transform.position, Level(destination)) : 0f;

        Vector3 Level(Vector3 p) => new Vector3(p.x, transform.position.y, p.z);

        public bool SetDestination(Vector3 target)
        {
            if (!pathPending)
            {
                distanceBeforeAsking = remainingDistance;
                pathPending = askedThisFrame = true;
            }
            requested = target;
            return true;
        }

        internal void Tick(float dt)
        {
            if (pathPending && !askedThisFrame)
            {
                destination = requested;
                hasPath = true;
                pathPending = false;
            }
            askedThisFrame = false;
            if (!enabled || isStopped || !hasPath || dt <= 0) return;
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, Level(destination), speed * dt);
            Vector3 flat = new Vector3(transform.position.x - from.x, 0, transform.position.z - from.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
