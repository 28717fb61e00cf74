/*
 * An eel that Update leaves idle unless its state is SWIMTOPATH or SWIMPATH. It first swims
 * straight to path[0], then loops through the path points forever at 4 units per second, turning
 * toward the current one. Touching the player deals 30 damage and plays a pain sound.
 */
using UnityEngine;

public class Unagi : MonoBehaviour
{
    public UnagiState state;
    float speed = 4;
    float rotSpeed = 50;
    public Transform[] path;
    int currentPathIndex;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-30));
            AudioManager.Instance.Play("MarioPain");
        }
    }

    void Start()
    {

    }

    void Update()
    {
        switch (state)
        {
            case UnagiState.SWIMTOPATH:
                transform.position = Vector3.MoveTowards(transform.position, path[0].position, speed * Time.deltaTime);
                if (transform.position == path[0].position)
                {
                    state = UnagiState.SWIMPATH;
                }
                break;
            case UnagiState.SWIMPATH:
                // Wraps the index after the last point is reached, so a 3-point path visits 0, 1,
                // 2, 0 and so on; an empty path would fail on path[0].
                if (currentPathIndex == path.Length) currentPathIndex = 0;
                transform.position = Vector3.MoveTowards(transform.position, path[currentPathIndex].position, speed * Time.deltaTime);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(path[currentPathIndex].position - transform.position), rotSpeed * Time.deltaTime);
                if (transform.position == path[currentPathIndex].position)
                {
                    currentPathIndex++;
                }
                break;
            default:
                break;
        }
    }
}
