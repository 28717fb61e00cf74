/*
 * Activates the wipe at scene start; PlayFadeOut fires its sceneComplete animation trigger.
 */
using UnityEngine;

public class WipeManager : MonoBehaviour
{
    public GameObject wipe;

	void Start()
    {
        wipe.SetActive(true);
    }

    void Update()
    {
        
    }

    public void PlayFadeOut()
    {
        wipe.GetComponent<Animator>().SetTrigger("sceneComplete");
    }
}
