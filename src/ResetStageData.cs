using UnityEngine;

public class ResetStageData : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Clears the per-stage counters when a scene containing this object starts.
        GameData.redCoins = 0;
        GameData.secrets = 0;
        GameData.accumulatedCoins = 0;
        GameData.specialWarpID = 0;
    }
}
