/*
 * Spins the object about its local up axis at 50 degrees per second.
 */
using UnityEngine;

public class BBHMerryGoRound : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, 50 * Time.deltaTime);
    }
}
