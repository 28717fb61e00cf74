/*
 * Moves a bar 5 units along world Z and back while GameData.ttcMoving is true. A small state
 * machine waits for timer, slides out at 10 units per second, waits 2 seconds, slides in, waits 2
 * seconds and repeats; goOut records which leg comes next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCBar : MonoBehaviour
{
    /// <summary>
    /// Delay before the first outward move, set per instance; every later wait is fixed at 2
    /// seconds.
    /// </summary>
    public float timer;
    TTCBarState state;
    Vector3 outPos;
    Vector3 inPos;

    bool goOut = true;

    float speed = 10f;

    // Start is called before the first frame update
    void Start()
    {
        inPos = transform.position;
        // Both endpoints are fixed in world space at start, so moving the bar's parent later does
        // not move them.
        outPos = transform.position + new Vector3(0, 0, 5);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.ttcMoving)
        {
            switch (state)
            {
                case TTCBarState.WAIT:
                    timer -= Time.deltaTime;
                    if (timer <= 0)
                    {
                        if (goOut)
                        {
                            state = TTCBarState.OUT;
                        }
                        else
                        {
                            state = TTCBarState.IN;
                        }
                    }
                    break;
                case TTCBarState.OUT:
                    transform.position = Vector3.MoveTowards(transform.position, outPos, speed * Time.deltaTime);
                    // MoveTowards lands exactly on the target, so this equality test is met; at 10
                    // units per second, the 5-unit leg takes half a second.
                    if (transform.position == outPos)
                    {
                        state = TTCBarState.WAIT;
                        timer = 2;
                        goOut = false;
                    }
                    break;
                case TTCBarState.IN:
                    transform.position = Vector3.MoveTowards(transform.position, inPos, speed * Time.deltaTime);
                    if (transform.position == inPos)
                    {
                        state = TTCBarState.WAIT;
                        timer = 2;
                        goOut = true;
                    }
                    break;
            }
        }
    }
}
