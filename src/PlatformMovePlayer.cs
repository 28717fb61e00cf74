/*
 * While the player is inside the trigger, adds this platform's movement since the last frame to
 * the player's forceInfluence, carrying the player along.
 */
using UnityEngine;

public class PlatformMovePlayer : MonoBehaviour
{
    private TestFPS player;
    private Vector3 lastPos = Vector3.zero;
    private bool updatePlayer = false;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
        lastPos = transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            updatePlayer = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            updatePlayer = false;
        }
    }

    private void Update()
    {
        if(updatePlayer)
        {
            // Adds rather than sets, so this combines with other sources. For example, moving 0.05
            // up this frame adds (0, 0.05, 0).
            player.forceInfluence += transform.position - lastPos;
        }

        // Updated every frame even when no player is on board, so the first carried frame adds
        // only one frame of movement.
        lastPos = transform.position;
    }
}
