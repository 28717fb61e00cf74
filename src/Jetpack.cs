/*
 * A pickup that, when the player's jetpack timer has run out, sets it to jetpackTime, hands the
 * player this object's audio source, plays it and pauses the scene's music.
 */
using UnityEngine;

public class Jetpack : MonoBehaviour
{
    public float jetpackTime;

    private void OnTriggerEnter(Collider other)
    {
        // Touching it while a jetpack is still active does nothing, so the timer is not extended.
        if (other.CompareTag("Player") && other.GetComponent<TestFPS>().jetpackTimer <= 0)
        {
            other.GetComponent<TestFPS>().jetpackTimer = jetpackTime;
            other.GetComponent<TestFPS>().wingCapMusic = GetComponent<AudioSource>();
            GetComponent<AudioSource>().Play();
            GameObject.Find("Music").GetComponent<AudioSource>().Pause();
        }
    }
}
