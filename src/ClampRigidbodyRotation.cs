/*
 * Keeps a Rigidbody's rotation within per-axis angle limits by rewriting rb.rotation every physics
 * step for each axis whose flag is set.
 */
using UnityEngine;

public class ClampRigidbodyRotation : MonoBehaviour
{
    public bool xClamp;
    /// <summary>
    /// Limits are degrees on the signed -180 to 180 scale.
    /// </summary>
    public float xMin;
    public float xMax;

    public bool yClamp;
    public float yMin;
    public float yMax;

    public bool zClamp;
    public float zMin;
    public float zMax;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// eulerAngles are read as -180 to 180, so a limit like -10 to 10 holds a tilt of 350 as -10.
    /// </summary>
    void FixedUpdate()
    {
        if (xClamp)
        {
            rb.rotation = Quaternion.Euler(Mathf.Clamp(Mathf.DeltaAngle(0, rb.rotation.eulerAngles.x), xMin, xMax), rb.rotation.eulerAngles.y, rb.rotation.eulerAngles.z);
        }
        // Each axis rebuilds the rotation from the result of the previous one, so y and z are read
        // after any x clamp has been applied.
        if (yClamp)
        {
            rb.rotation = Quaternion.Euler(rb.rotation.eulerAngles.x, Mathf.Clamp(Mathf.DeltaAngle(0, rb.rotation.eulerAngles.y), yMin, yMax), rb.rotation.eulerAngles.z);
        }
        if (zClamp)
        {
            rb.rotation = Quaternion.Euler(rb.rotation.eulerAngles.x, rb.rotation.eulerAngles.y, Mathf.Clamp(Mathf.DeltaAngle(0, rb.rotation.eulerAngles.z), zMin, zMax));
        }
    }
}
