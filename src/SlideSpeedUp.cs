/*
 * A trigger zone that turns on the player's slide flag and sets both walk and run speed to 30
 * while they are inside. On exit it turns the flag off and sets the speeds to 5 and 10.
 */
using UnityEngine;

public class SlideSpeedUp : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<TestFPS>().slide = true;
            other.GetComponent<TestFPS>().m_WalkSpeed = 30;
            other.GetComponent<TestFPS>().m_RunSpeed = 30;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // This sets the values again only when slide has been cleared while the player is
            // still inside, for example by leaving an overlapping zone.
            if (!other.GetComponent<TestFPS>().slide)
            {
                other.GetComponent<TestFPS>().slide = true;
                other.GetComponent<TestFPS>().m_WalkSpeed = 30;
                other.GetComponent<TestFPS>().m_RunSpeed = 30;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<TestFPS>().slide = false;
            // The exit speeds are fixed values. The speeds from before entry are not restored.
            other.GetComponent<TestFPS>().m_WalkSpeed = 5;
            other.GetComponent<TestFPS>().m_RunSpeed = 10;
        }
    }
}
