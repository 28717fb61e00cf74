/*
 * Once the player touches the door, it starts swinging about its local z axis at 10 degrees per
 * second. Nothing ever stops it.
 */
using UnityEngine;

public class BitDWTrapDoor : MonoBehaviour
{
    bool open;
    Vector3 zAxis = new Vector3(0, 0, 1);

    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            // The player standing on the door opens it.
            open = true;
        }
    }

    void Update()
    {
        if (open)
        {
            transform.Rotate(zAxis, 10 * Time.deltaTime);
        }
    }
}
