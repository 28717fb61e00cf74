/*
 * Trigger volume around a boo. It puts the child boo into PLAYERNEAR while the player is inside
 * and back into ROAM when they leave, but leaves a retreating boo alone.
 */
using UnityEngine;

public class BooRoamingArea : MonoBehaviour
{
    public Boo boo;

    // Start is called before the first frame update
    void Start()
    {
        boo = GetComponentInChildren<Boo>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && boo.state != BooState.RETREAT)
        {
            boo.state = BooState.PLAYERNEAR;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Stay catches a player still inside when a retreat ends and the boo has gone back to
        // ROAM.
        if (other.CompareTag("Player") && boo.state == BooState.ROAM)
        {
            boo.state = BooState.PLAYERNEAR;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && boo.state != BooState.RETREAT)
        {
            boo.state = BooState.ROAM;
        }
    }
}
