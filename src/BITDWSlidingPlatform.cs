/*
 * Moves the platform back and forth at 2 units per second between its start position and a spot 5
 * units along negative x.
 */
using UnityEngine;

public class BITDWSlidingPlatform : MonoBehaviour
{
    Vector3 initialPos, slidePos;
    bool slideToSlidePos = true;

    void Start()
    {
        initialPos = transform.position;
        slidePos = transform.position - new Vector3(5, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (slideToSlidePos)
        {
            transform.position = Vector3.MoveTowards(transform.position, slidePos, 2 * Time.deltaTime);

            // MoveTowards lands exactly on the target, so this exact equality test does flip the
            // direction.
            if (transform.position == slidePos)
                slideToSlidePos = false;
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, initialPos, 2 * Time.deltaTime);

            if (transform.position == initialPos)
                slideToSlidePos = true;
        }
    }
}
