/*
 * Removes this object at scene start when the currently selected star equals starNumber.
 */
using UnityEngine;

public class AllStarsExcept : MonoBehaviour
{
    public int starNumber;

    private void Start()
    {
        if (GameData.currentStar == starNumber)
        {
            Destroy(gameObject);
        }
    }
}
