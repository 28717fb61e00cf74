/*
 * A ground pound presses the switch once and shows the blue coins. It then counts down time
 * seconds with ticking sounds that speed up near the end. At zero it hides any coins still
 * present.
 */
using UnityEngine;

public class BlueCoinSwitch : MonoBehaviour
{
    public float time;
    public GameObject[] blueCoins;

    bool pressed;
    float timeToNextSound;

    private void OnTriggerStay(Collider other)
    {
        if (!pressed && other.CompareTag("Player") && other.GetComponent<TestFPS>().groundPounding)
        {
            pressed = true;
            GetComponent<Animator>().SetTrigger("pressed");

            foreach (GameObject g in blueCoins)
                g.SetActive(true);

            timeToNextSound = 0.5f;
        }
    }
    void Update()
    {
        if (pressed && time > 0)
        {
            time -= Time.deltaTime;

            // The null check skips coins that have already been destroyed.
            if (time <= 0)
            {
                foreach (GameObject g in blueCoins)
                    if (g != null)
                        g.SetActive(false);
            }

            timeToNextSound -= Time.deltaTime;
            if (timeToNextSound <= 0)
            {
                 GetComponent<AudioSource>().Play();

                // Ticks every 0.5 seconds until less than 3 seconds remain, then every 0.2
                // seconds.
                if (time < 3)
                    timeToNextSound = 0.2f;
                else
                    timeToNextSound = 0.5f;
            }
        }
    }
}
