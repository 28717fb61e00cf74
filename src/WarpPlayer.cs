/*
 * TeleportPlayer plays the warp sound and moves the player onto the paired warp's position.
 * EndTeleport later unfreezes the player and hides this object.
 */
using UnityEngine;

public class WarpPlayer : MonoBehaviour
{
    public AudioManager audioManager;
    public Transform playerTransform;
    public Transform otherWarpTransform;
    public GameObject player;

    public void TeleportPlayer()
    {
        audioManager.Play("InvisibleWarp");
        playerTransform.position = otherWarpTransform.position;
    }

    public void EndTeleport()
    {
        player.GetComponent<TestFPS>().frozen = false;
        gameObject.SetActive(false);
    }
}
