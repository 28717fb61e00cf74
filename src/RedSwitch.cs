/*
 * Logs the name of each collider that hits this object.
 */
using UnityEngine;

public class RedSwitch : MonoBehaviour
{
    public GameObject grills;

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.collider.name);
    }
}
