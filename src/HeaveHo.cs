/*
 * An enemy that wanders between random NavMesh points within 5 units of its child sphere collider.
 * Once HeaveHoRadius sees the player, it follows the player, and no code here switches it back.
 * Touching it costs the player 20 health and plays the pain sound.
 */
using UnityEngine;
using UnityEngine.AI;

public class HeaveHo : MonoBehaviour
{
    public HeaveHoState state;
    public SphereCollider radius;
    public NavMeshAgent agent;
    public TestFPS player;

    void Start()
    {
        // Takes the first SphereCollider on this object or its children; wander points are sampled
        // around its position.
        radius = GetComponentInChildren<SphereCollider>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        switch (state)
        {
            case HeaveHoState.FINDWANERPOS:
                // A new destination is set once, and WANDER then waits for the agent to arrive.
                NavMesh.SamplePosition(Random.insideUnitSphere * 5 + radius.transform.position, out NavMeshHit hit, 5, NavMesh.AllAreas);
                agent.SetDestination(hit.position);
                state = HeaveHoState.WANDER;
                break;
            case HeaveHoState.WANDER:
                // remainingDistance is only read once the new path is no longer pending.
                if (!agent.pathPending && agent.remainingDistance <= 0.1f)
                {
                    state = HeaveHoState.FINDWANERPOS;
                }
                break;
            case HeaveHoState.FOLLOW:
                // Re-targets every frame while following.
                agent.SetDestination(player.transform.position);
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20));
            AudioManager.Instance.Play("MarioPain");
        }
    }
}
