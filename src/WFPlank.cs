/*
 * The first HitByRay call makes the plank tip toward an X angle 90 degrees lower than its start,
 * at 100 degrees per second, then stop. The hit flag keeps later calls from restarting it.
 */
using UnityEngine;

public class WFPlank : MonoBehaviour
{
    Quaternion targetRot;
    bool hit;
    bool fall;
    void Start()
    {
        targetRot = Quaternion.Euler(transform.eulerAngles + new Vector3(-90, 0, 0));
    }

    void Update()
    {
        if(fall)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot, 100f * Time.deltaTime);
            if(transform.rotation == targetRot)
            {
                fall = false;
            }
        }
    }

    void HitByRay()
    {
        if (!hit)
        {
            hit = true;
            fall = true;
        }
    }
}
