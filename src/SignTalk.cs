/*
 * While the player is inside this sign's trigger, pressing E shows the sign's message through the
 * shared TextManager.
 */
using UnityEngine;

public class SignTalk : MonoBehaviour
{
    public string message;
    public TextManager textManager;

    private bool canTalk;

    // Update is called once per frame
    void Update()
    {
        // The textActive check stops E from restarting the message while text is already on
        // screen.
        if (canTalk && !textManager.textActive && Input.GetKeyDown(KeyCode.E))
        {
            textManager.Talk(message);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            canTalk = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            canTalk = false;
        }
    }
}
