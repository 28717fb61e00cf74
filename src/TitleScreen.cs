/*
 * On start, the title screen forces a 1280x720 windowed resolution. It exposes methods that play
 * its two sounds and load scene 1 by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    public AudioSource coin;
    public AudioSource mario;

    private void Start()
    {
        Screen.SetResolution(1280, 720, false);
    }

    public void PlayCoinSound()
    {
        coin.Play();
    }

    public void PlayMarioSound()
    {
        mario.Play();
    }

    public void LoadFileSelect()
    {
        SceneManager.LoadScene(1);
    }
}
