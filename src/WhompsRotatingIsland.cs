/*
 * Spins the island about its up axis at 35 degrees per second.
 */
using UnityEngine;

public class WhompsRotatingIsland : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, 35 * Time.deltaTime);
    }
}
