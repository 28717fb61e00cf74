/*
 * Starts the king's attack when the player enters during the chase. It fires the animation and
 * sound and aims a 90 degree X tip from this trigger's angles. It then stops and disables the
 * NavMeshAgent before switching to ATTACK.
 */
using UnityEngine;

public class WhompKingAttackCheck : MonoBehaviour
{
    WhompKing whompKing;

    void Start()
    {
        whompKing = GetComponentInParent<WhompKing>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && whompKing.state == WhompKingState.GOTOPLAYER)
        {
            whompKing.GetComponent<Animator>().SetTrigger("attack");
            whompKing.GetComponent<AudioSource>().Play();
            whompKing.attackRot = transform.eulerAngles + new Vector3(90, 0, 0);
            whompKing.recoverRot = transform.eulerAngles;
            whompKing.agent.isStopped = true;
            whompKing.agent.enabled = false;
            whompKing.state = WhompKingState.ATTACK;
        }
    }
}
