/*
 * Turns about its up axis at 35 degrees per second until 180 degrees have accumulated, then pauses
 * 2 seconds and repeats, giving half turns with rests.
 */
using UnityEngine;

public class WFRotatingPlank : MonoBehaviour
{
    float timer;
    float accum;
    bool rotating = true;
    void Update()
    {
        if (rotating)
        {
            transform.Rotate(Vector3.up, -35 * Time.deltaTime);
            accum += 35 * Time.deltaTime;
            if(accum >= 180)
            {
                accum = 0;
                rotating = false;
                timer = 2;
            }
        }
        else
        {
            if (timer > 0) timer -= Time.deltaTime;
            else rotating = true;
        }
    }
}
