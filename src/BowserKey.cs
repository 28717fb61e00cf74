/*
 * Key pickup. On player contact it plays a sound, marks the basement or upstairs key as obtained
 * for the current save file, and saves to disk. It then hides itself, fades out after a delay and
 * loads another scene. Flags exist for file letters A to D only; any other letter records no key.
 * The exit waits 3 seconds, starts the fade, waits 0.75 seconds more, then loads build index 3 for
 * the basement key or 5 otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BowserKey : MonoBehaviour
{
    public bool basementKey;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.Instance.Play("BowserKeyGrab");

            if (basementKey)
            {
                switch (GameData.file)
                {
                    case 'A':
                        SaveData.aDownstairsKey = true;
                        break;
                    case 'B':
                        SaveData.bDownstairsKey = true;
                        break;
                    case 'C':
                        SaveData.cDownstairsKey = true;
                        break;
                    case 'D':
                        SaveData.dDownstairsKey = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (GameData.file)
                {
                    case 'A':
                        SaveData.aUpstairsKey = true;
                        break;
                    case 'B':
                        SaveData.bUpstairsKey = true;
                        break;
                    case 'C':
                        SaveData.cUpstairsKey = true;
                        break;
                    case 'D':
                        SaveData.dUpstairsKey = true;
                        break;
                    default:
                        break;
                }
            }

            // Called in this order: SaveData is refreshed from GameData, then written to file.
            SaveData.PullFromGameData();
            SaveData.SaveDataToFile();

            // Hiding the mesh and disabling the collider keep the object alive for the exit
            // coroutine while preventing a second pickup.
            GetComponentInChildren<MeshRenderer>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;

            StartCoroutine(ExitStage());
        }
    }

    IEnumerator ExitStage()
    {
        yield return new WaitForSeconds(3);

        GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();

        yield return new WaitForSeconds(0.75f);

        if (basementKey)
            SceneManager.LoadScene(3);
        else
            SceneManager.LoadScene(5);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
