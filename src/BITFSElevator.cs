/*
 * Once anything enters its trigger, the elevator rises at speed 2 to y = topPos. It then descends
 * to bottomPos and stops, ready for the next trigger.
 */
using UnityEngine;

public class BITFSElevator : MonoBehaviour
{
    bool moving;
    bool up = true;
    float speed = 2, topPos = -1.44f, bottomPos = -18.76909f;

    private void OnTriggerEnter(Collider other)
    {
        // Entries during a trip are ignored, so a ride finishes its full up-and-down cycle.
        if (!moving)
            moving = true;
    }

    void Update()
    {
        if (moving)
        {
            if (up)
            {
                transform.position += new Vector3(0, speed * Time.deltaTime, 0);

                if (transform.position.y >= topPos)
                {
                    // Snapping to the limit keeps overshoot from building up. The climb is about
                    // 17.33 units, roughly 8.7 seconds at speed 2.
                    transform.position = new Vector3(transform.position.x, topPos, transform.position.z);
                    up = false;
                }
            }
            else
            {
                transform.position -= new Vector3(0, speed * Time.deltaTime, 0);

                if (transform.position.y <= bottomPos)
                {
                    transform.position = new Vector3(transform.position.x, bottomPos, transform.position.z);
                    moving = false;

                    up = true;
                }
            }
        }
    }
}
