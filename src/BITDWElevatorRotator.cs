using UnityEngine;

public class BITDWElevatorRotator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Spins 25 degrees per second about the object's own forward axis.
        transform.Rotate(Vector3.forward, 25 * Time.deltaTime);
    }
}
