/*
 * Moves this object in a straight line toward the Player-tagged object each frame at speed units
 * per second, without using the NavMesh.
 */
using UnityEngine;

public class GoToPlayer : MonoBehaviour
{
    public float speed;
    Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
    }
}
