using UnityEngine;

public class TrickyTrianglesSwitch : MonoBehaviour
{
    public Transform trickyTriangles;
    /// <summary>
    /// The Y scale step: a press adds it, and the reset takes it back.
    /// </summary>
    float originalScale = 0.1070638f;
    float timer;
    bool pressed;
    float timeToNextSound;

    void OnTriggerEnter(Collider other)
    {
        if (!pressed && other.CompareTag("Player"))
        {
            pressed = true;
            // pressed blocks further presses until the 12-second timer runs out.
            GetComponent<Animator>().SetTrigger("pressed");
            timeToNextSound = 0.5f;
            timer = 12;
            Debug.Log(trickyTriangles.transform.localScale.y);
            // Grows Y scale by a fixed step; the reset below takes the same step back.
            trickyTriangles.transform.localScale += new Vector3(0, originalScale, 0);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (pressed)
        {
            timer -= Time.deltaTime;
            timeToNextSound -= Time.deltaTime;
            if (timeToNextSound <= 0)
            {
                GetComponent<AudioSource>().Play();
                // Ticks speed up from every 0.5 s to every 0.2 s in the last 3 seconds as a
                // warning.
                if (timer < 3) timeToNextSound = 0.2f;
                else timeToNextSound = 0.5f;
            }
        }
        if (pressed && timer <= 0)
        {
            GetComponent<Animator>().SetTrigger("unpress");
            trickyTriangles.transform.localScale -= new Vector3(0, originalScale, 0);
            pressed = false;
        }
    }
}
