/*
 * Decides the race at a goal trigger. Whichever of the player or the NPC enters first locks out
 * the other, and only an NPC win sets that NPC's raceFinished.
 */
using UnityEngine;

public class KoopaTheQuickFlag : MonoBehaviour
{
    public bool koopaWin;
    public bool koopaTouch;
    public bool playerTouch;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // If the NPC has already touched the flag, the player arriving later changes nothing.
            if (!koopaTouch)
            {
                playerTouch = true;
                koopaWin = false;
            }
        }
        else if (other.CompareTag("KoopaTheQuick"))
        {
            if (!playerTouch)
            {
                koopaTouch = true;
                koopaWin = true;
                // This is what lets KoopaTheQuick go on to give the star. A player win never sets
                // raceFinished here.
                other.GetComponent<KoopaTheQuick>().raceFinished = true;
            }
        }
    }
}
