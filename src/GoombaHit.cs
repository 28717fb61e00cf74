/*
 * A trigger on a goomba that, on touching the player, plays the pain sound, deals 15 damage and
 * puts the goomba into HITPLAYER so it backs off.
 */
using UnityEngine;

public class GoombaHit : MonoBehaviour
{
    public Goomba goomba;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            goomba.state = GoombaState.HITPLAYER;
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("MarioPain");
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-15));
        }
    }
}
