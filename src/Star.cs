/*
 * Spins a collectible star and, when the player touches it, runs a timed collection sequence. It
 * stops the music, plays a jingle, locks the player's controls and shows the star-get panel
 * through StarManager, then fades the screen out. After the fade it marks this star as collected
 * in the SaveData table chosen by the current stage ID and save-file letter, and raises
 * GameData.stars only on a first collection. It then writes the save, stores the stage in
 * Warp.previousWarpID and loads the hub scene that the stage ID maps to. The isCollected flag
 * keeps the sequence from starting twice on one star.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The object needs a trigger collider for OnTriggerEnter to fire; StarManager.SpawnStar writes id
/// on stars it spawns.
/// </summary>
public class Star : MonoBehaviour
{
    /// <summary>
    /// Slot index into the current stage's per-file collected arrays. The three stage IDs that keep
    /// a single bool per file (13, 22 and 34) never read it.
    /// </summary>
    public int id;
    /// <summary>
    /// The transform spun each frame, assigned separately, so it can be a child mesh while the
    /// trigger itself stays still.
    /// </summary>
    public Transform starTransform;
    /// <summary>
    /// Set on first player contact and never cleared, so the sequence runs at most once per star
    /// instance even if the player leaves and re-enters during the 4.25 seconds of waiting.
    /// </summary>
    private bool isCollected = false;


    void Update()
    {
        // Turns 75 degrees per second about local Z, scaled by frame time so the speed does not
        // depend on frame rate; at 60 fps that is 1.25 degrees per frame.
        starTransform.Rotate(0f, 0f, 75f * Time.deltaTime);
    }

    /// <summary>
    /// Unity runs an OnTriggerEnter that returns IEnumerator as a coroutine, which lets the steps
    /// below wait in game time without holding up the frame.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        // Only a collider tagged Player starts collection, and only while the star has not been
        // taken yet.
        if (other.CompareTag("Player") && !isCollected)
        {
            // Reset at the moment of contact, before any wait, so it already holds 0 when the
            // scene change at the end happens.
            GameData.specialWarpID = 0;
            // Set before the first yield, so any later trigger on this star fails the check above
            // even while this coroutine is still waiting.
            isCollected = true;

            // These lookups expect objects named Music, AudioManager, StarManager and WipeManager,
            // and a Player-tagged object with TestFPS, to exist in the scene; if one is missing,
            // the call throws and the sequence stops at that point.
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("StarGet");
            // Nothing in this method unlocks the controls again, so they stay locked until the
            // next scene is loaded.
            GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().lockControls = true;

            // This only activates StarManager's panel, which then stays up through the 3.5-second
            // wait below.
            GameObject.Find("StarManager").GetComponent<StarManager>().PlayStarGetAnim();

            // Wait 3.5 seconds
            yield return new WaitForSeconds(3.5f);
            // The fade starts after the panel wait and gets 0.75 seconds before the save and the
            // scene change, so the total time from contact to scene load is 4.25 seconds.
            GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();
            yield return new WaitForSeconds(0.75f);

            // Check if star is new
            switch (GameData.currentStageID)
            {
                //BOB
                case 7:
                    // The file letter picks one of four parallel save slots. A letter other than A
                    // to D matches no case, so nothing is recorded or counted, but the save and
                    // scene load below still run.
                    switch (GameData.file)
                    {
                        case 'A':
                            // Counts only a first collection: the total rises only while this slot
                            // is still false. Example: with aBobStars[2] false and GameData.stars
                            // at 10, taking star 2 gives 11 and sets the slot; taking it again
                            // leaves 11.
                            if (!SaveData.aBobStars[id])
                            {
                                // id must be a valid index into the stage's array; a value outside
                                // it throws here, and the coroutine ends before saving or loading
                                // a scene.
                                GameData.stars++;
                            }
                            // The flag is written after the test, not before it; writing it first
                            // would make every collection look like a repeat, and the total would
                            // never rise.
                            SaveData.aBobStars[id] = true;
                            break;
                        // Each letter has its own array, so the same star counts once in each save
                        // file, independently of the other files.
                        case 'B':
                            if (!SaveData.bBobStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bBobStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cBobStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cBobStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dBobStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dBobStars[id] = true;
                            break;
                    }
                    break;
                //WF
                case 8:
                    // Stage ID 8 has its own array family and follows the same pattern: test the
                    // slot, count if it was false, then set it.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aWfStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aWfStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bWfStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bWfStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cWfStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cWfStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dWfStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dWfStars[id] = true;
                            break;
                    }
                    break;
                //JRB
                case 9:
                // Stage IDs 9 and 10 fall through to one array family, so a star id used under
                // both IDs shares a single flag and counts only once between them.
                case 10:
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aJrbStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aJrbStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bJrbStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bJrbStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cJrbStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cJrbStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dJrbStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dJrbStars[id] = true;
                            break;
                    }
                    break;
                //CCM
                case 11:
                case 12:
                    // IDs 11 and 12 also share one array family; star ids must differ across the
                    // two stage IDs for each star to count on its own.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aCcmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aCcmStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bCcmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bCcmStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cCcmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cCcmStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dCcmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dCcmStars[id] = true;
                            break;
                    }
                    break;
                //BitDW
                case 13:
                    // Stage 13 keeps a single bool per file instead of an array, so id is not
                    // read, and any star collected under this stage ID counts at most once per
                    // file.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aBitdwStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.aBitdwStar = true;
                            break;
                        case 'B':
                            if (!SaveData.bBitdwStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.bBitdwStar = true;
                            break;
                        case 'C':
                            if (!SaveData.cBitdwStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.cBitdwStar = true;
                            break;
                        case 'D':
                            if (!SaveData.dBitdwStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.dBitdwStar = true;
                            break;
                    }
                    break;
                //BBH
                case 15:
                    // No case exists for stage ID 14, so a star taken there is not recorded or
                    // counted, although the scene switch below still loads scene 3 for it.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aBbhStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aBbhStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bBbhStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bBbhStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cBbhStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cBbhStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dBbhStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dBbhStars[id] = true;
                            break;
                    }
                    break;
                //SSL
                case 16:
                case 17:
                    // IDs 16 and 17 write into the same array family, so their star ids share
                    // slots.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aSslStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aSslStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bSslStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bSslStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cSslStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cSslStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dSslStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dSslStars[id] = true;
                            break;
                    }
                    break;
                //LLL
                case 18:
                case 19:
                    // IDs 18 and 19 share one array family in the same way as the other paired
                    // IDs.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aLllStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aLllStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bLllStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bLllStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cLllStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cLllStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dLllStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dLllStars[id] = true;
                            break;
                    }
                    break;
                //HMC
                case 20:
                    // Stage 20 alone uses this array family, indexed by id.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aHmcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aHmcStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bHmcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bHmcStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cHmcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cHmcStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dHmcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dHmcStars[id] = true;
                            break;
                    }
                    break;
                //DDD
                case 21:
                    // Stage 21 alone uses this array family, indexed by id.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aDddStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aDddStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bDddStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bDddStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cDddStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cDddStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dDddStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dDddStars[id] = true;
                            break;
                    }
                    break;
                //WC and BFS
                case 22:
                    // Stage 22 uses one bool per file, like 13, and ignores id. No case exists for
                    // ID 23, so a star collected there records nothing but still loads scene 5
                    // below.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aBitfsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.aBitfsStar = true;
                            break;
                        case 'B':
                            if (!SaveData.bBitfsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.bBitfsStar = true;
                            break;
                        case 'C':
                            if (!SaveData.cBitfsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.cBitfsStar = true;
                            break;
                        case 'D':
                            if (!SaveData.dBitfsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.dBitfsStar = true;
                            break;
                    }
                    break;
                //WDW
                case 24:
                    // Stage 24 alone uses this array family, indexed by id.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aWdwStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aWdwStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bWdwStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bWdwStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cWdwStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cWdwStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dWdwStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dWdwStars[id] = true;
                            break;
                    }
                    break;
                //THI
                case 25:
                case 26:
                case 27:
                    // Three stage IDs, 25 to 27, fall through to one array family, so a given star
                    // id is a single flag across all three.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aThiStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aThiStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bThiStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bThiStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cThiStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cThiStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dThiStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dThiStars[id] = true;
                            break;
                    }
                    break;
                //TTM
                case 28:
                case 29:
                    // IDs 28 and 29 share one array family.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aTtmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aTtmStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bTtmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bTtmStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cTtmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cTtmStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dTtmStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dTtmStars[id] = true;
                            break;
                    }
                    break;
                //SL
                case 30:
                case 31:
                    // IDs 30 and 31 share one array family.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aSlStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aSlStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bSlStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bSlStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cSlStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cSlStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dSlStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dSlStars[id] = true;
                            break;
                    }
                    break;
                //TTC
                case 32:
                    // Stage 32 alone uses this array family, indexed by id.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aTtcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aTtcStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bTtcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bTtcStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cTtcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cTtcStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dTtcStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dTtcStars[id] = true;
                            break;
                    }
                    break;
                //RR
                case 33:
                    // Stage 33 alone uses this array family, indexed by id.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aRrStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.aRrStars[id] = true;
                            break;
                        case 'B':
                            if (!SaveData.bRrStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.bRrStars[id] = true;
                            break;
                        case 'C':
                            if (!SaveData.cRrStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.cRrStars[id] = true;
                            break;
                        case 'D':
                            if (!SaveData.dRrStars[id])
                            {
                                GameData.stars++;
                            }
                            SaveData.dRrStars[id] = true;
                            break;
                    }
                    break;
                // Bitt
                case 34:
                    // Stage 34 uses one bool per file and ignores id. No case exists for ID 35, so
                    // a star taken there is not recorded but still loads scene 6.
                    switch (GameData.file)
                    {
                        case 'A':
                            if (!SaveData.aBitsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.aBitsStar = true;
                            break;
                        case 'B':
                            if (!SaveData.bBitsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.bBitsStar = true;
                            break;
                        case 'C':
                            if (!SaveData.cBitsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.cBitsStar = true;
                            break;
                        case 'D':
                            if (!SaveData.dBitsStar)
                            {
                                GameData.stars++;
                            }
                            SaveData.dBitsStar = true;
                            break;
                    }
                    break;
            }
            // Both calls run after the switch, so the flags and the total just updated are already
            // in place when the data is written; moving them above the switch would leave out this
            // collection.
            SaveData.PullFromGameData();
            SaveData.SaveDataToFile();

            // Warp.previousWarpID is static, so the value stored here survives LoadScene and can
            // be read once the hub scene is running.
            Warp.previousWarpID = GameData.currentStageID;

            // Maps the stage ID to a hub scene build index: 7 to 14 go to 3, 15 goes to 4, 16 to
            // 23 go to 5, and 24 to 35 go to 6. Example: stage 21 loads scene 5. An ID outside 7
            // to 35 matches nothing, so no scene loads and the coroutine ends with the screen
            // faded and controls locked.
            switch (GameData.currentStageID)
            {
                // Good Ole Percussion Land
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    // LoadScene in single mode replaces the current scene, and this object with
                    // it, so the coroutine has nothing left to do after the break.
                    SceneManager.LoadScene(3);
                    break;
                // Super Slide Spectrum
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    SceneManager.LoadScene(5);
                    break;
                // Goofy Wind Dome
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                    SceneManager.LoadScene(6);
                    break;
                // Backstage Bash
                case 15:
                    SceneManager.LoadScene(4);
                    break;
            }
        }
    }
}
