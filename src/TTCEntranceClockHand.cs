/*
 * Spins about local Y at 25 degrees per second and drives the shared GameData.ttcMoving flag,
 * which the other TTC scripts read. The flag goes false while the hand overlaps a TTCFreeze-tagged
 * collider and true again when it leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCEntranceClockHand : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, 25 * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TTCFreeze"))
        {
            GameData.ttcMoving = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("TTCFreeze"))
        {
            GameData.ttcMoving = true;
        }
    }
}
