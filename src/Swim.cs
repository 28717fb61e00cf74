/*
 * Slows the player while inside this trigger and sets the swimming flag, then puts back fixed
 * speeds on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Swim : MonoBehaviour
{
    /// <summary>
    /// Exit writes these constants back, not the speeds the player had on entry, so walk 5 and run
    /// 10 apply after leaving whatever they were before.
    /// </summary>
    private float prevWalkSpeed = 5.0f;
    private float prevRunSpeed = 10.0f;
    private TestFPS player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    /// <summary>
    /// Runs every physics step while the player is inside, so walk 4 and run 6 are applied again if
    /// something else changes them.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player.m_WalkSpeed = 4.0f;
            player.m_RunSpeed = 6.0f;
            player.swimming = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player.m_WalkSpeed = prevWalkSpeed;
            player.m_RunSpeed = prevRunSpeed;
            player.swimming = false;
        }
    }
}
