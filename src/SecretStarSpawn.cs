using UnityEngine;

public class SecretStarSpawn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Records the spawn point for Secret to use, so this object must be in the stage.
        GameData.secretStarSpawn = transform.position;
    }
}
