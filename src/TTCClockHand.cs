/*
 * While ttcMoving is true, jumps the hand 5 degrees about Y once per second after an initial delay
 * set per instance. Each step is a sudden jump, not a smooth turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCClockHand : MonoBehaviour
{
    public float timer;

    void Start()
    {
    }

    void Update()
    {
        if (GameData.ttcMoving)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + 5, transform.eulerAngles.z);
                timer = 1;
            }
        }
    }
}
