/*
 * Is the file select: Start loads the save data, and a slot button calls SelectFile with its
 * letter. SelectFile marks that slot started and counts its stars into GameData.stars. Then it
 * pushes the slot's data into GameData and loads scene 2. It reads the SaveData statics, so it
 * relies on the load in Start having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The file select scene. Each slot's button calls SelectFile with its letter, which puts that save
/// slot into the running game and enters the castle grounds.
/// </summary>
public class FileSelect : MonoBehaviour
{
    void Start()
    {
        // Writes a fresh file when there is none.
        SaveData.LoadDataFromFile();
    }

    /// <summary>
    /// Only the first character counts, so "Apple" selects A, and an empty string throws. A letter
    /// other than A to D leaves GameData.stars as it was but still pushes and loads scene 2.
    /// </summary>
    public void SelectFile(string file)
    {
        GameData.file = file[0];

        switch (GameData.file)
        {
            case 'A':
                SaveData.aFileStarted = true;
                GameData.stars = CountStars(new[] { SaveData.aBobStars, SaveData.aWfStars,
                    SaveData.aJrbStars, SaveData.aCcmStars, SaveData.aBbhStars, SaveData.aHmcStars,
                    SaveData.aLllStars, SaveData.aSslStars, SaveData.aDddStars, SaveData.aWdwStars,
                    SaveData.aThiStars, SaveData.aTtmStars, SaveData.aSlStars, SaveData.aRrStars,
                    SaveData.aTtcStars },
                    SaveData.aBitdwStar, SaveData.aBitfsStar, SaveData.aBitsStar);
                break;
            case 'B':
                SaveData.bFileStarted = true;
                GameData.stars = CountStars(new[] { SaveData.bBobStars, SaveData.bWfStars,
                    SaveData.bJrbStars, SaveData.bCcmStars, SaveData.bBbhStars, SaveData.bHmcStars,
                    SaveData.bLllStars, SaveData.bSslStars, SaveData.bDddStars, SaveData.bWdwStars,
                    SaveData.bThiStars, SaveData.bTtmStars, SaveData.bSlStars, SaveData.bRrStars,
                    SaveData.bTtcStars },
                    SaveData.bBitdwStar, SaveData.bBitfsStar, SaveData.bBitsStar);
                break;
            case 'C':
                SaveData.cFileStarted = true;
                GameData.stars = CountStars(new[] { SaveData.cBobStars, SaveData.cWfStars,
                    SaveData.cJrbStars, SaveData.cCcmStars, SaveData.cBbhStars, SaveData.cHmcStars,
                    SaveData.cLllStars, SaveData.cSslStars, SaveData.cDddStars, SaveData.cWdwStars,
                    SaveData.cThiStars, SaveData.cTtmStars, SaveData.cSlStars, SaveData.cRrStars,
                    SaveData.cTtcStars },
                    SaveData.cBitdwStar, SaveData.cBitfsStar, SaveData.cBitsStar);
                break;
            case 'D':
                SaveData.dFileStarted = true;
                GameData.stars = CountStars(new[] { SaveData.dBobStars, SaveData.dWfStars,
                    SaveData.dJrbStars, SaveData.dCcmStars, SaveData.dBbhStars, SaveData.dHmcStars,
                    SaveData.dLllStars, SaveData.dSslStars, SaveData.dDddStars, SaveData.dWdwStars,
                    SaveData.dThiStars, SaveData.dTtmStars, SaveData.dSlStars, SaveData.dRrStars,
                    SaveData.dTtcStars },
                    SaveData.dBitdwStar, SaveData.dBitfsStar, SaveData.dBitsStar);
                break;
        }

        // Runs after the started flag and the star count are set, so the scene that loads sees the
        // chosen slot.
        SaveData.PushIntoGameData();
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Counts the set flags of the fifteen courses and the three Bowser stages.
    /// </summary>
    int CountStars(bool[][] courses, params bool[] bowserStars)
    {
        int count = 0;

        foreach (bool[] course in courses)
            foreach (bool star in course)
                if (star) count++;

        foreach (bool star in bowserStars)
            if (star) count++;

        return count;
    }
}
