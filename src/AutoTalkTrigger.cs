/*
 * Shows its text through the TextManager every time the player enters. On the first entry it can
 * also replace the scene music with its own audio.
 */
using UnityEngine;

public class AutoTalkTrigger : MonoBehaviour
{
    public string text;

    public bool changeMusic;
    /// <summary>
    /// Set on the first music swap, so later entries only show the text.
    /// </summary>
    public bool triggered;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk(text);

            if (changeMusic && !triggered)
            {
                triggered = true;

                GameObject.Find("Music").GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
