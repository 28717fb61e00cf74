/*
 * Removes a cannon cover at scene start when the save data says that stage's cannon is already
 * open for the current save file. Start reads GameData.currentStageID to choose a stage group and
 * GameData.file to choose one of four per-file flags in SaveData, and destroys the whole
 * GameObject if that flag is true. Several stage IDs share one flag, so one opened cannon uncovers
 * it in every listed area of that course. The check runs only once; a flag set later in the same
 * scene leaves the cover in place until the scene loads again.
 */
using UnityEngine;

/// <summary>
/// Holds no fields; all input comes from the static GameData and SaveData values at the moment
/// Start runs, so they must already be set when this scene's objects start.
/// </summary>
public class CannonCover : MonoBehaviour
{
    void Start()
    {
        // Stage IDs without a case here leave the cover untouched, so a new stage needs its ID
        // added to a group below for the cover to ever disappear.
        switch (GameData.currentStageID)
        {
            // Stage 7 has its own flag family, Bob; each group below repeats the same four-way
            // file switch with its own family's flags.
            case 7://bob
                // File letters other than 'A' to 'D' match no case and keep the cover.
                switch (GameData.file)
                {
                    // Destroy removes the object at the end of the current frame, so the rest of
                    // Start still runs after it is called.
                    case 'A':
                        // Only a true flag removes the cover; false leaves it in place.
                        if (SaveData.aBobCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bBobCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cBobCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    // 'D' is the last letter checked; every group handles exactly the four letters
                    // A to D.
                    case 'D':
                        if (SaveData.dBobCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // Stage 8 alone uses the Wf flags, looked up per file the same way as stage 7.
            case 8://wf
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aWfCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bWfCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cWfCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dWfCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // IDs 9 and 10 fall through to the same block, so both read the Jrb flags; for example
            // stage 10 with file 'B' checks SaveData.bJrbCannonOpened.
            case 9://jrb main
            case 10://jrb boat
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aJrbCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bJrbCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cJrbCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dJrbCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // Both 11 and 12 read the Ccm flags.
            case 11://ccm top
            case 12://ccm wall
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aCcmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bCcmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cCcmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dCcmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // 16 and 17 share the Ssl flags.
            case 16://ssl upper
            case 17://ssl lower
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aSslCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bSslCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cSslCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dSslCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // Stage 24 alone reads the Wdw flags.
            case 24://wdw
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aWdwCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bWdwCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cWdwCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dWdwCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // Three IDs share the Thi flags: with stage 26 and file 'C' the cover is removed only
            // if SaveData.cThiCannonOpened is true.
            case 25://thi main
            case 26://thi tiny
            case 27://thi huge
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aThiCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bThiCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cThiCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dThiCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // 28 and 29 share the Ttm flags.
            case 28://ttm top
            case 29://ttm slide
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aTtmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bTtmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cTtmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dTtmCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // 30 and 31 share the Sl flags.
            case 30://sl
            case 31://sl moat
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aSlCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bSlCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cSlCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dSlCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
            // Stage 33 is checked against the Rr flags.
            case 33://thwomp
                switch (GameData.file)
                {
                    case 'A':
                        if (SaveData.aRrCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'B':
                        if (SaveData.bRrCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'C':
                        if (SaveData.cRrCannonOpened)
                            Destroy(this.gameObject);
                        break;
                    case 'D':
                        if (SaveData.dRrCannonOpened)
                            Destroy(this.gameObject);
                        break;
                }
                break;
        }
    }
}
