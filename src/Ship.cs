/*
 * Makes an object bob and rock. Each frame it moves 0.02 units up or down between 1.2 units above
 * and 1.2 units below its starting height. It also pitches back and forth between +15 and -15
 * degrees from its starting rotation, easing toward each end and turning back once it gets close.
 */
using UnityEngine;

public class Ship : MonoBehaviour
{
    /// <summary>
    /// This step is added once per frame, not scaled by time, so the bob covers the 2.4-unit span
    /// in about 120 frames.
    /// </summary>
    private Vector3 move = new Vector3(0, 0.02f, 0);
    private float rotSpeed = 10f;
    /// <summary>
    /// Starts as false, so the object first moves down.
    /// </summary>
    private bool moveUp;
    private Vector3 topPos, bottomPos;
    /// <summary>
    /// Starts as false, so the object first tilts toward backRot.
    /// </summary>
    private bool rotateForward;
    private Quaternion frontRot, backRot;

    // Start is called before the first frame update
    void Start()
    {
        // The limits are taken from the starting transform, so they stay fixed in world space
        // afterward.
        topPos = transform.position + new Vector3(0, 1.2f, 0);
        bottomPos = transform.position - new Vector3(0, 1.2f, 0);
        frontRot = Quaternion.Euler(transform.eulerAngles + new Vector3(15, 0, 0));
        backRot = Quaternion.Euler(transform.eulerAngles - new Vector3(15, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {
        if (moveUp)
        {
            transform.position += move;
            if (transform.position.y > topPos.y)
            {
                moveUp = false;
            }
        }
        else
        {
            transform.position -= move;
            if (transform.position.y < bottomPos.y)
            {
                moveUp = true;
            }
        }

        if (rotateForward)
        {
            // Slerp moves a fraction rotSpeed*deltaTime of the remaining angle each frame. At 60
            // fps that is about a sixth, so the motion slows down as it nears the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, frontRot, rotSpeed * Time.deltaTime);
            // Turns back once within a degree of the 15 degree target.
            if (Quaternion.Angle(transform.rotation, frontRot) < 1)
            {
                rotateForward = false;
            }
        }
        else
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, backRot, rotSpeed * Time.deltaTime);
            if (Quaternion.Angle(transform.rotation, backRot) < 1)
            {
                rotateForward = true;
            }
        }
    }
}
