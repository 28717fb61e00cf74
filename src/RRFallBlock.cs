/*
 * Starts the block falling once any collider has stayed in its trigger for two seconds; leaving
 * resets the count, and once falling it sinks at 5 units per second for good.
 */
using UnityEngine;

public class RRFallBlock : MonoBehaviour
{
    float timer;

    bool check;
    bool fall;

    void OnTriggerEnter(Collider other)
    {
        check = true;
    }

    void OnTriggerExit(Collider other)
    {
        check = false;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(check && !fall) 
        {
            timer += Time.deltaTime;

            if(timer >= 2) 
            {
                fall = true;
            }
        }

        if(fall) 
        {
            transform.position -= new Vector3(0, 5 * Time.deltaTime, 0);
        }
    }
}
