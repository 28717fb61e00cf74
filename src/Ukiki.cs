using UnityEngine;

public class Ukiki : MonoBehaviour
{
    TextManager tm;
    public Transform starSpawnPos;
    public bool talked;
    public bool talking;
    float ePressTime = -1;

    /// <summary>
    /// After the first talk, pressing E inside the trigger repeats a single short line.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // True only in the first physics step after E went down.
        bool pressedE = Time.time > ePressTime && Time.time <= ePressTime + Time.fixedDeltaTime;
        if (talked && pressedE && other.CompareTag("Player"))
        {
            tm.Talk("Make sure to love your pets. They have emotions too.");
        }
    }

    /// <summary>
    /// The player's first entry starts the four-page dialogue.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!talked && other.CompareTag("Player"))
        {
            tm.Talk("This star should've been more than just climbing the mountain again." +
                ";But thanks to PETA, this star has been cancelled." +
                ";Remember, never harm animals." +
                ";Here's the star");
            talked = true;
            talking = true;
        }
    }

    void Start()
    {
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
    }

    void Update()
    {
        // E is read here, where GetKeyDown is reliable, and OnTriggerStay acts on it in the next
        // physics step.
        if (Input.GetKeyDown(KeyCode.E))
        {
            ePressTime = Time.time;
        }
        // The star spawns only once the dialogue box reports it has finished.
        if (talking && !tm.textActive)
        {
            GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 1);
            talking = false;
        }
    }
}
