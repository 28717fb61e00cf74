/*
 * Talk splits a string on ';' into pages, marks the text as active, opens the panel and shows page
 * 0, leaving activeTextIndex at 1, the next page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    [HideInInspector] public string[] activeTextStrings;
    [HideInInspector] public int activeTextIndex;
    [HideInInspector] public bool textActive;
    public GameObject panel;
    public Text text;

    public void Talk(string str)
    {
        activeTextStrings = str.Split(';');
        activeTextIndex = 1;
        textActive = true;
        ShowMessage();
    }

    void ShowMessage()
    {
        panel.SetActive(true);
        panel.GetComponent<Animator>().SetBool("textFinished", false);
        text.text = activeTextStrings[0];
    }
}
