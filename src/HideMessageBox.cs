/*
 * Hides the message panel and clears textActive, the flag the boss scripts poll to learn that a
 * dialogue has ended.
 */
using UnityEngine;

public class HideMessageBox : MonoBehaviour
{
    public TextManager textManager;
    public GameObject panel;

    public void DeactivateMessageBox()
    {
        panel.SetActive(false);
        textManager.textActive = false;
    }
}
