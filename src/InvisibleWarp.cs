/*
 * A warp zone: once the player is inside the trigger and has come to a stop, it plays a sound,
 * freezes the player, sets the teleport flag and shows a panel. A static flag shared by every
 * instance blocks further warps until a warp trigger is entered again.
 */
using UnityEngine;

public class InvisibleWarp : MonoBehaviour
{
    public AudioManager audioManager;
    public GameObject player;
    public GameObject panel;
    bool canWarp = false;
    /// <summary>
    /// Static, so one warp marks every instance; the next trigger entry then clears it instead of
    /// arming the warp.
    /// </summary>
    static bool warped = false;

    void Update()
    {
        // Waiting for zero velocity means the player must stand still in the zone before the warp
        // fires.
        if (canWarp == true && player.GetComponent<CharacterController>().velocity == Vector3.zero && warped == false)
        {
            audioManager.Play("InvisibleWarp");
            warped = true;
            canWarp = false;
            player.GetComponent<TestFPS>().frozen = true;
            player.GetComponent<TestFPS>().teleport = true;
            panel.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (warped == false)
        {
            if (other.CompareTag("Player"))
            {
                canWarp = true;
            }
        }
        else
        {
            warped = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && warped == false)
        {
            canWarp = false;
            warped = false;
        }
    }
}
