/*
 * Deals 30 damage through the player's TestFPS.UpdateHealth coroutine and plays a pain sound
 * whenever the player enters its trigger.
 */
using UnityEngine;

public class ChainChomp : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-30.0f));
            AudioManager.Instance.Play("MarioPain");
        }
    }
}
