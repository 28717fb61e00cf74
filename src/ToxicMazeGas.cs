/*
 * While the player is inside this trigger, deals 10 damage once per second through the player's
 * UpdateHealth coroutine; leaving stops the damage.
 */
using UnityEngine;

public class ToxicMazeGas : MonoBehaviour
{
    bool hurt;
    float timer = 1;
    TestFPS player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            hurt = true;
            // Re-entering resets the countdown, so the first hit comes a full second after entry.
            timer = 1;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            hurt = false;
        }
    }

    void Update()
    {
        if (hurt)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                StartCoroutine(player.UpdateHealth(-10));
                timer = 1;
            }
        }
    }
}
