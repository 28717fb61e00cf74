/*
 * Swings the object from 45 degrees on one side of its starting Z rotation to 45 degrees on the
 * other at 50 degrees per second while ttcMoving is true, after an optional start delay. It heads
 * to the left end first and reverses each time it reaches an end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCPendulum : MonoBehaviour
{
    public float delay;

    bool left = true;
    Quaternion leftRot;
    Quaternion rightRot;

    float rotSpeed = 50;

    void Start()
    {
        // Both ends are fixed from the rotation at start, so the swing is centred on the pose the
        // object had in the scene.
        leftRot = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 45f);
        rightRot = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 45f);
    }

    void Update()
    {
        // The delay counts down even while the clock is stopped, so it measures time since the
        // object started, not moving time.
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
        if (GameData.ttcMoving && delay <= 0)
        {
            if (left)
            {
                // RotateTowards moves at most rotSpeed * deltaTime degrees and lands on the
                // target, so the equality test is met. From the centre, the first leg takes 0.9
                // seconds, and each full 90-degree sweep after that takes 1.8 seconds.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, leftRot, rotSpeed * Time.deltaTime);
                if (transform.rotation == leftRot)
                {
                    left = false;
                }
            }
            else
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rightRot, rotSpeed * Time.deltaTime);
                if (transform.rotation == rightRot)
                {
                    left = true;
                }
            }
        }
    }
}
