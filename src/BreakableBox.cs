/*
 * Box that breaks when shot or when the player ground-pounds into its trigger. It plays a sound,
 * spawns a broken version and five coins at its position, then removes itself.
 */
using UnityEngine;

public class BreakableBox : MonoBehaviour
{
    public AudioManager audioManager;
    public GameObject brokenPrefab, coinPrefab;

    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // Checks the state of the tagged player, not the entering collider. Only a ground
            // pound breaks the box; walking in does nothing.
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().groundPounding)
            {
                HitByRay();
            }
        }
    }

    void HitByRay()
    {
        audioManager.Play("BreakableBox");
        Instantiate(brokenPrefab, transform.position, transform.rotation);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
