/*
 * Shrinks the y scale toward bottomScale at 0.005 per second, then grows it back to topScale, and
 * repeats.
 */
using UnityEngine;

public class BITFSBigElevator : MonoBehaviour
{
    float topScale = 0.09302694f, bottomScale = 0.04585019f;
    bool down = true;

    void Start()
    {

    }
    void Update()
    {
        if (down)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 0.005f * Time.deltaTime, transform.localScale.z);
            // The scale is not clamped, so it can pass a limit by one frame's step before the
            // direction flips. A full sweep takes about 0.0472 / 0.005 ≈ 9.4 seconds.
            if (transform.localScale.y <= bottomScale)
                down = false;
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + 0.005f * Time.deltaTime, transform.localScale.z);
            if (transform.localScale.y >= topScale)
                down = true;
        }
    }
}
