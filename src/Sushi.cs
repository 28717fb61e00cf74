/*
 * Damages the player on contact: a Player-tagged collider entering the trigger starts
 * TestFPS.UpdateHealth with -40 as a coroutine and plays the pain sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sushi : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(other.gameObject.GetComponent<TestFPS>().UpdateHealth(-40));
            AudioManager.Instance.Play("MarioPain");
        }
    }
}
