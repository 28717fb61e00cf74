/*
 * While ttcMoving is true, turns the block a further 90 degrees about Z each time its timer runs
 * out, then waits 5 seconds before the next turn. The first turn waits for the timer set per
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCBigRotateBlock : MonoBehaviour
{
    public float timer;

    bool rotating;
    Quaternion targetRot;

    void Start()
    {
    }

    void Update()
    {
        if (GameData.ttcMoving)
        {
            timer -= Time.deltaTime;

            if (timer <= 0 && !rotating)
            {
                // The target is taken from the current angles, so each turn adds 90 degrees to
                // wherever the block stopped.
                targetRot = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 90);
                rotating = true;
            }

            if (rotating)
            {
                // Slerp with a fixed fraction slows as it nears the target; Quaternion == compares
                // approximately, so the test below is still met and the turn ends.
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, 1f * Time.deltaTime);

                if (transform.rotation == targetRot)
                {
                    timer = 5;
                    rotating = false;
                }
            }
        }
    }
}
