/*
 * A child trigger that puts its parent HeaveHo into FOLLOW when the player enters.
 */
using UnityEngine;

public class HeaveHoRadius : MonoBehaviour
{
    public HeaveHo heaveHo;

    void Start()
    {
        heaveHo = GetComponentInParent<HeaveHo>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            heaveHo.state = HeaveHoState.FOLLOW;
        }
    }
}
