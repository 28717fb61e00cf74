/*
 * Forwards the player entering and leaving this trigger to a MontyMole as its inRange flag.
 */
using UnityEngine;

public class MontyMoleAttackTrigger : MonoBehaviour
{
    MontyMole montyMole;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also checks this object itself before its parents.
        montyMole = GetComponentInParent<MontyMole>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            montyMole.inRange = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            montyMole.inRange = false;
        }
    }
}
