/*
 * Raises the player's jump speed to 40 inside this trigger and sets it to 10 on exit.
 */
using UnityEngine;

public class MegaMushroom : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<TestFPS>().m_JumpSpeed = 40;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Exit writes a fixed 10, not whatever value the player had before entering.
            other.GetComponent<TestFPS>().m_JumpSpeed = 10;
        }
    }
}
