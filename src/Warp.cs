/*
 * A trigger that moves the player between scenes. On player entry it starts the fade-out wipe,
 * waits 0.75 seconds and stores its warpID as the current stage. It then loads that scene by build
 * index, or, for star-select warps, sets the stage name and mission list and loads scene 36.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Warp : MonoBehaviour
{
    /// <summary>
    /// Static, so these values outlive any single warp instance and scene load; -1 is the starting
    /// value.
    /// </summary>
    public static int currentWarpID = -1;
    public static int previousWarpID = -1;
    public int warpID;
    public bool starSelect;

    /// <summary>
    /// Unity runs a trigger callback that returns IEnumerator as a coroutine, which lets the wait
    /// happen here; anything but the player is ignored.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            previousWarpID = currentWarpID;
            GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();
            yield return new WaitForSeconds(0.75f);
            // warpID serves both as the stage ID and, for non-star-select warps, as the scene
            // build index to load.
            GameData.currentStageID = warpID;
            if (starSelect)
            {
                // An ID with no case leaves the previous stage name and missions in place; IDs 25
                // and 26 share one stage.
                switch (warpID)
                {
                    case 7: GameData.stageName = "Bob-omb Battlefield"; GameData.missionNames = GameData.bobMissionNames; break;
                    case 8: GameData.stageName = "Whomp's Fortress"; GameData.missionNames = GameData.wfMissionNames; break;
                    case 9: GameData.stageName = "Jolly Roger Bay"; GameData.missionNames = GameData.jrbMissionNames; break;
                    case 11: GameData.stageName = "Cool, Cool Mountain"; GameData.missionNames = GameData.ccmMissionNames; break;
                    case 15: GameData.stageName = "Big Boo's Haunt"; GameData.missionNames = GameData.bbhMissionNames; break;
                    case 16: GameData.stageName = "Shifting Sand Land"; GameData.missionNames = GameData.sslMissionNames; break;
                    case 18: GameData.stageName = "Lethal Lava Land"; GameData.missionNames = GameData.lllMissionNames; break;
                    case 20: GameData.stageName = "Hazy Maze Cave"; GameData.missionNames = GameData.hmcMissionNames; break;
                    case 21: GameData.stageName = "Dire, Dire Docks"; GameData.missionNames = GameData.dddMissionNames; break;
                    case 24: GameData.stageName = "Wet-Dry World"; GameData.missionNames = GameData.wdwMissionNames; break;
                    case 25: case 26: GameData.stageName = "Tiny-Huge Island"; GameData.missionNames = GameData.thiMissionNames; break;
                    case 28: GameData.stageName = "Tall, Tall Mountain"; GameData.missionNames = GameData.ttmMissionNames; break;
                    case 30: GameData.stageName = "Snowman's Land"; GameData.missionNames = GameData.slMissionNames; break;
                    case 32: GameData.stageName = "Tick Tock Clock"; GameData.missionNames = GameData.ttcMissionNames; break;
                    case 33: GameData.stageName = "Rainbow Ride"; GameData.missionNames = GameData.rrMissionNames; break;
                    default: break;
                }
                // Entering a stage through star select clears the secret count and accumulated
                // coins.
                GameData.secrets = 0;
                GameData.accumulatedCoins = 0;
                // Every star-select warp loads this same scene, whatever its warpID.
                SceneManager.LoadScene(36);
            }
            else SceneManager.LoadScene(warpID);
        }
    }
}
