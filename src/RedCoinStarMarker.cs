using UnityEngine;

public class RedCoinStarMarker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Places the marker 2 units above this object, and the last instance to Start wins.
        GameData.redCoinStarMarker = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
    }
}
