/*
 * A secret pickup. Any collider that enters adds one to the shared secret count, plays a sound and
 * destroys the pickup. On the fifth secret, StarManager spawns a star at the position that
 * SecretStarSpawn stored in GameData. The third argument depends on the stage.
 */
using UnityEngine;

public class Secret : MonoBehaviour
{
    private AudioManager audioManager;

    private void OnTriggerEnter(Collider other)
    {
        GameData.secrets += 1;
        AudioManager.Instance.Play("Secret");
        // Only the exact count of 5 fires this. Stages that are not listed spawn nothing.
        if (GameData.secrets == 5)
        {
            switch (GameData.currentStageID)
            {
                case 7:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 4);
                    break;
                case 11:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 4);
                    break;
                case 17:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 5);
                    break;
                case 21:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 3);
                    break;
                case 24:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 2);
                    break;
                case 26:
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.secretStarSpawn, Quaternion.identity, 3);
                    break;
            }

        }
        // Destroying the pickup makes sure each secret is counted only once.
        Destroy(gameObject);
    }
}
