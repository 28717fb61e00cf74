/*
 * Shows its text through TextManager when the player presses E while inside this trigger; canTalk
 * is set on entry and cleared on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TalkTrigger : MonoBehaviour
{
    public string text;

    bool canTalk;

    void Update()
    {
        // Every E press while inside calls Talk again with the same text.
        if (canTalk && Input.GetKeyDown(KeyCode.E))
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk(text);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canTalk = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canTalk = false;
        }
    }
}
