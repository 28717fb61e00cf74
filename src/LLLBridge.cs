/*
 * Rocks the object between its starting rotation and a rotation 45 degrees further about z. It
 * turns at 10 degrees per second and reverses when the current Euler angles equal the end it is
 * heading for.
 */
using UnityEngine;

public class LLLBridge : MonoBehaviour
{
    public Vector3 targetRot;
    public Vector3 restRot;
    public bool towardsTarget = true;


    // Start is called before the first frame update
    void Start()
    {
        restRot = transform.eulerAngles;
        // Both ends come from the starting pose. For example, a start of (0, 0, 10) gives a target
        // of (0, 0, 55).
        targetRot = transform.eulerAngles + new Vector3(0, 0, 45); 
    }

    // Update is called once per frame
    void Update()
    {
        if (towardsTarget)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRot), 10 * Time.deltaTime);
            // Vector3 equality is approximate, so this trips once RotateTowards reaches the goal.
            // A 45 degree sweep at 10 degrees per second takes 4.5 seconds.
            if (transform.eulerAngles == targetRot)
            {
                towardsTarget = false;
            }
        }
        else
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(restRot), 10 * Time.deltaTime);
            if (transform.eulerAngles == restRot)
            {
                towardsTarget = true;
            }
        }
    }
}
