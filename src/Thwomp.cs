/*
 * A crushing block that cycles UP, WAITUP, DOWN, WAITDOWN in Update. It rises slowly to 4 units
 * above its start and waits 2 seconds. It then plays its sound and slams down ten times faster,
 * waits 2 seconds at the bottom, and repeats. If the player enters its trigger, the music stops,
 * controls lock and the crushed panel shows. After 3 seconds the player takes -1000 health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Thwomp : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            other.GetComponent<TestFPS>().lockControls = true;
            other.GetComponent<TestFPS>().crushedPanel.SetActive(true);
            StartCoroutine(WaitToKillPlayer());
        }
    }

    IEnumerator WaitToKillPlayer()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().UpdateHealth(-1000));
    }

    Vector3 topPos;
    Vector3 bottomPos;
    public ThwompState state;
    public float stateTimer;

    void Start()
    {
        // The resting spot at start becomes the bottom and a point 4 units above it the top, so
        // the block has to be placed at its lowest position.
        topPos = transform.position + new Vector3(0, 4, 0);
        bottomPos = transform.position;
    }

    void Update()
    {
        switch (state)
        {
            case ThwompState.UP:
                transform.position = Vector3.MoveTowards(transform.position, topPos, 2.5f * Time.deltaTime);
                // MoveTowards lands exactly on the target once the remaining distance is within
                // one step, so this equality check does succeed.
                if (transform.position == topPos)
                {
                    state = ThwompState.WAITUP;
                    stateTimer = 2;
                }
                break;
            case ThwompState.DOWN:
                transform.position = Vector3.MoveTowards(transform.position, bottomPos, 25f * Time.deltaTime);
                if (transform.position == bottomPos)
                {
                    state = ThwompState.WAITDOWN;
                    stateTimer = 2;
                }
                break;
            case ThwompState.WAITUP:
                if (stateTimer > 0) stateTimer -= Time.deltaTime;
                else
                {
                    state = ThwompState.DOWN;
                    GetComponent<AudioSource>().Play();
                }
                break;
            case ThwompState.WAITDOWN:
                if (stateTimer > 0) stateTimer -= Time.deltaTime;
                else state = ThwompState.UP;
                break;
            default:
                break;
        }
    }
}
