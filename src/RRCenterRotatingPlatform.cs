using UnityEngine;

public class RRCenterRotatingPlatform : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 100 degrees per second around the object's own up axis, independent of frame
        // rate.
        transform.Rotate(Vector3.up, 100 * Time.deltaTime);
    }
}
