/*
 * Orbits the platform around point on the world forward axis at 25 degrees per second, restoring
 * its starting rotation every frame.
 */
using UnityEngine;

public class BITDWRotatingPlatform : MonoBehaviour
{
    public Transform point;
    Quaternion rot;

    void Start()
    {
        rot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(point.position, Vector3.forward, 25 * Time.deltaTime);
        transform.rotation = rot;
    }
}
