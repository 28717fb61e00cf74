/*
 * Swings a wall between its starting rotation and one tipped -90 degrees about x, at 100 degrees
 * per second. If the player enters its trigger while it is swinging down, the wall kills them: it
 * stops the music, locks the controls, shows the crushed panel, and three seconds later applies a
 * large health loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LLLVolcanoWallTrap : MonoBehaviour
{
    /// <summary>
    /// Because down starts true, the first swing goes toward downRot.
    /// </summary>
    bool down = true;
    Quaternion downRot;
    Quaternion upRot;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only the downward swing is lethal. Entering while the wall rises does nothing.
            if (down)
            {
                GameObject.Find("Music").GetComponent<AudioSource>().Stop();
                other.GetComponent<TestFPS>().lockControls = true;
                other.GetComponent<TestFPS>().crushedPanel.SetActive(true);
                StartCoroutine(WaitToKillPlayer());
            }
        }
    }

    IEnumerator WaitToKillPlayer()
    {
        // The delay keeps the crushed panel on screen before health is taken.
        yield return new WaitForSeconds(3);
        // The player is found again by tag here rather than through the entering collider. The
        // -1000 goes through the player's UpdateHealth coroutine.
        StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().UpdateHealth(-1000));
    }

    // Start is called before the first frame update
    void Start()
    {
        upRot = transform.rotation;
        downRot = Quaternion.Euler(transform.eulerAngles + new Vector3(-90, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {
        if (down)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, downRot, 100 * Time.deltaTime);
            // Quaternion equality allows a small tolerance, so reaching the goal flips the
            // direction. Each 90 degree swing takes 0.9 seconds.
            if (transform.rotation == downRot)
            {
                down = false;
            }
        }
        else
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, upRot, 100 * Time.deltaTime);
            if (transform.rotation == upRot)
            {
                down = true;
            }
        }
    }
}
