/*
 * Swaps the level music once: the first player entry stops the Music object's source and plays
 * this object's own AudioSource.
 */
using UnityEngine;

public class MusicTrigger : MonoBehaviour
{
    bool triggered;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!triggered)
            {
                GameObject.Find("Music").GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
                // triggered keeps later entries from restarting the track.
                triggered = true;
            }
        }
    }
}
