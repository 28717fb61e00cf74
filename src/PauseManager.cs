/*
 * Tab toggles a pause that stops time and audio, freezes the TestFPS player, frees the cursor and
 * shows the menu. Unpause reverses all of this and hides every panel. The button handlers swap the
 * menu with its progress, controls and options panels. Start fills the resolution dropdown from
 * Screen.resolutions. The exit routines unpause, start a fade, wait 0.75 s and load a scene by
 * build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    private TestFPS player;
    public GameObject menu, progress, controls, options;
    public TMP_Dropdown resolutionDropdown;
    private Resolution[] resolutions;
    /// <summary>
    /// Starts false whatever Screen.fullScreen really is, so the first toggle always sets
    /// fullscreen on.
    /// </summary>
    private bool fullscreen = false;

    private bool paused = false;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();

        resolutions = Screen.resolutions;
        resolutionDropdown.ClearOptions();

        // This local list shadows the options panel field inside Start.
        List<string> options = new List<string>();

        // Stays 0 if no listed resolution matches the current screen size.
        int currentIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            options.Add(option);

            // Entries with the same size but different refresh rates all match, and the last one
            // wins.
            if(resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentIndex = i;
            }
        }

        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentIndex;
        resolutionDropdown.RefreshShownValue();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Tab))
        {
            if(paused)
            {
                Unpause();
            }
            else
            {
                Pause();
            }
        }
    }

    public void SetResolution(int resolutionIndex)
    {
        // Reads the dropdown's current value rather than resolutionIndex, and keeps the current
        // fullscreen state.
        Resolution res = resolutions[resolutionDropdown.value];
        Screen.SetResolution(res.width, res.height, Screen.fullScreen);
    }

    public void ToggleFullscreen()
    {
        fullscreen = !fullscreen;
        Screen.fullScreen = fullscreen;
    }

    public void ResumeButton()
    {
        Unpause();
    }

    public void OptionsButton()
    {
        options.SetActive(true);
        menu.SetActive(false);
    }

    public void ControlsButton()
    {
        controls.SetActive(true);
        menu.SetActive(false);
    }

    public void ControlsScreenBackButton()
    {
        controls.SetActive(false);
        menu.SetActive(true);
    }

    public void ProgressButton()
    {
        progress.SetActive(true);
        menu.SetActive(false);
    }

    public void ProgressScreenBack()
    {
        menu.SetActive(true);
        progress.SetActive(false);
    }

    public void OptionsScreenBack()
    {
        menu.SetActive(true);
        options.SetActive(false);
    }

    public void ExitToCastleButton()
    {
        StartCoroutine(ExitToCastle());
    }

    private IEnumerator ExitToCastle()
    {
        // WaitForSeconds runs on scaled time, so timeScale must be back to 1 before the wait, or
        // it would never finish.
        Unpause();

        Warp.previousWarpID = Warp.currentWarpID;
        GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();
        yield return new WaitForSeconds(0.75f);
        SceneManager.LoadScene(3);
    }

    public void ExitToMainMenuButton()
    {
        StartCoroutine(ExitToMainMenu());
    }

    private IEnumerator ExitToMainMenu()
    {
        Unpause();
        
        Warp.previousWarpID = 1;
        GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();
        yield return new WaitForSeconds(0.75f);
        SceneManager.LoadScene(1);
    }

    private void Pause()
    {
        // Time.deltaTime-driven motion elsewhere stops, but Update still runs, so Tab can still
        // unpause.
        Time.timeScale = 0;
        AudioListener.pause = true;

        player.frozen = true;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        menu.SetActive(true);
        paused = true;
    }

    private void Unpause()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;

        player.frozen = false;

        menu.SetActive(false);
        // Hides every panel, so the next pause opens on the main menu only.
        controls.SetActive(false);
        progress.SetActive(false);
        options.SetActive(false);

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        paused = false;
    }
}
