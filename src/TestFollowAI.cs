/*
 * While G is held, sets the NavMeshAgent's destination to the player's current position each
 * frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class TestFollowAI : MonoBehaviour
{
    public NavMeshAgent agent;
    public Transform playerTransform;

    void Update()
    {
        if (Input.GetKey(KeyCode.G))
        {
            agent.SetDestination(playerTransform.position);
        }
    }
}
