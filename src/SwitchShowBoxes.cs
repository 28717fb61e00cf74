/*
 * A floor switch that, when the player steps on it, plays its press animation, shows the listed
 * boxes and ticks a sound while its timer runs down. If repressable, reaching zero unpresses it,
 * hides the boxes and restores the timer, so it can be pressed again; otherwise it stays pressed
 * and the boxes remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchShowBoxes : MonoBehaviour
{
    public bool repressable;
    public float time;
    private float originalTime;

    public GameObject[] boxes;

    bool pressed;
    float timeToNextSound;

    void Start()
    {
        // Copy of the starting time, used to refill the timer after each repressable cycle.
        originalTime = time;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!pressed && other.CompareTag("Player"))
        {
            pressed = true;
            GetComponent<Animator>().SetTrigger("pressed");

            foreach(var box in boxes)
            {
                // Null slots are skipped so that an empty array entry throws no exception.
                if (box != null)
                {
                    box.SetActive(true);
                }
            }

            timeToNextSound = 0.5f;
        }
    }

    void Update()
    {
        if (pressed && time > 0)
        {
            time -= Time.deltaTime;
            // A non-repressable switch also gets here with time at or below zero, but then it
            // leaves pressed set and the boxes shown, and the outer time check stops all further
            // updates.
            if (time <= 0 && repressable)
            {
                pressed = false;
                GetComponent<Animator>().SetTrigger("unpress");
                time = originalTime;

                foreach (var box in boxes)
                {
                    if (box != null)
                    {
                        box.SetActive(false);
                    }
                }
            }

            timeToNextSound -= Time.deltaTime;

            // The tick plays every 0.5 seconds and speeds up to every 0.2 seconds once under 3
            // seconds remain. Example: with time 10, ticks come at 0.5-second steps until time
            // drops below 3.
            if (timeToNextSound <= 0)
            {
                GetComponent<AudioSource>().Play();

                if (time < 3)
                {
                    timeToNextSound = 0.2f;
                }
                else
                {
                    timeToNextSound = 0.5f;
                }
            }
        }
    }
}
