/*
 * Shows a line of text and opens the current stage's cannon when the player presses E inside this
 * trigger volume. OnTriggerEnter and OnTriggerExit only toggle canTalk, and Update does the work
 * once per key press. Each press calls the TextManager, destroys every object tagged CannonCover,
 * and sets one cannon flag on SaveData. The stage ID picks the stage group and GameData.file picks
 * the slot A to D. SaveData is then refreshed from GameData and written out.
 */
using UnityEngine;

public class OpenCannonTalkTrigger : MonoBehaviour
{
    /// <summary>
    /// Looked up by name in Start, so Update can use it from the first frame.
    /// </summary>
    private TextManager tm;
    /// <summary>
    /// True only between a Player-tagged collider entering and leaving the volume.
    /// </summary>
    private bool canTalk = false;
    public string text;

    private void Start()
    {
        // The scene needs an active object named TextManager with that component, because
        // GameObject.Find does not see inactive objects.
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Colliders without the Player tag never enable talking.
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

    private void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding E runs this once. The
        // trigger stays live afterwards, so every new press repeats the text, the cover removal
        // and the save.
        if(canTalk && Input.GetKeyDown(KeyCode.E))
        {
            tm.Talk(text);

            // Searches the whole scene, not just near this trigger. If nothing is found, the array
            // is empty and the loop does nothing.
            GameObject[] covers = GameObject.FindGameObjectsWithTag("CannonCover");
            foreach (GameObject cover in covers)
            {
                Destroy(cover);
            }

            // Several stage IDs share one cannon group. For example, stage 10 with file 'B' sets
            // bJrbCannonOpened. An ID with no case, such as 13, sets no flag, but the save below
            // still runs.
            switch(GameData.currentStageID)
            {
                case 7:
                    // A file letter other than A to D sets no flag.
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aBobCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bBobCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cBobCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dBobCannonOpened = true;
                            break;
                    }
                    break;
                case 8:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aWfCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bWfCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cWfCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dWfCannonOpened = true;
                            break;
                    }
                    break;
                case 9:
                // IDs 9 and 10 share the same flags, as do the other stacked case labels below.
                case 10:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aJrbCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bJrbCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cJrbCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dJrbCannonOpened = true;
                            break;
                    }
                    break;
                case 11:
                case 12:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aCcmCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bCcmCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cCcmCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dCcmCannonOpened = true;
                            break;
                    }
                    break;
                case 16:
                case 17:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aSslCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bSslCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cSslCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dSslCannonOpened = true;
                            break;
                    }
                    break;
                case 24:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aWdwCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bWdwCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cWdwCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dWdwCannonOpened = true;
                            break;
                    }
                    break;
                case 25:
                case 26:
                // IDs 25, 26 and 27 all map to the same group.
                case 27:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aThiCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bThiCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cThiCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dThiCannonOpened = true;
                            break;
                    }
                    break;
                case 28:
                case 29:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aTtmCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bTtmCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cTtmCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dTtmCannonOpened = true;
                            break;
                    }
                    break;
                case 30:
                case 31:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aSlCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bSlCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cSlCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dSlCannonOpened = true;
                            break;
                    }
                    break;
                case 33:
                    switch(GameData.file)
                    {
                        case 'A':
                            SaveData.aRrCannonOpened = true;
                            break;
                        case 'B':
                            SaveData.bRrCannonOpened = true;
                            break;
                        case 'C':
                            SaveData.cRrCannonOpened = true;
                            break;
                        case 'D':
                            SaveData.dRrCannonOpened = true;
                            break;
                    }
                    break;
            }

            // PullFromGameData is called before SaveDataToFile, so the write comes after both the
            // flag change and the refresh.
            SaveData.PullFromGameData();
            SaveData.SaveDataToFile();
        }
    }
}
