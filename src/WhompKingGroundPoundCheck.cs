/*
 * When the player enters this trigger while ground pounding during the WAIT window, it plays the
 * hit sound, sends the king to RECOVER and takes one health.
 */
using UnityEngine;

public class WhompKingGroundPoundCheck : MonoBehaviour
{
    WhompKing whompKing;

    void Start()
    {
        whompKing = GetComponentInParent<WhompKing>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && other.GetComponent<TestFPS>().groundPounding && whompKing.state == WhompKingState.WAIT)
        {
            whompKing.GetComponent<AudioSource>().Play();
            whompKing.state = WhompKingState.RECOVER;
            whompKing.health--;
            // The third hit takes health from 3 to 0, switching to DEFEATED with a parting
            // dialogue that the king's Update waits out.
            if(whompKing.health == 0 && whompKing.state != WhompKingState.DEFEATED)
            {
                whompKing.state = WhompKingState.DEFEATED;
                whompKing.tm.Talk("OW! Watch the lower left crack in my back." +
                    ";My chiropractor says that\'s one of the biggest causes for my back pain!" +
                    ";This won\'t be the last time, I\'ll get my revenge, Jumpman!");
            }
        }
    }
}
