/*
 * Starts the parent Whomp's attack when the player enters while it patrols. It saves the patrol
 * state and switches to ATTACK, aiming a 90 degree X tip from this trigger's angles and recovering
 * back to them.
 */
using UnityEngine;

public class WhompAttackCheck : MonoBehaviour
{
    Whomp whomp;

    void Start()
    {
        whomp = GetComponentInParent<Whomp>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && whomp.state != WhompState.ATTACK && whomp.state != WhompState.RECOVER)
        {
            whomp.GetComponent<Animator>().SetTrigger("attack");
            whomp.GetComponent<AudioSource>().Play();
            whomp.prevState = whomp.state;
            whomp.state = WhompState.ATTACK;
            whomp.attackRot = transform.eulerAngles + new Vector3(90, 0, 0);
            whomp.recoverRot = transform.eulerAngles;

        }
    }
}
