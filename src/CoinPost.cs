/*
 * A post that sinks each time the player touches it while ground-pounding, up to three times with
 * a 1.5-second cooldown, and releases five coins 5 units above it on the third hit.
 */
using UnityEngine;

public class CoinPost : MonoBehaviour
{
    int hits = 0;
    float coolDown = 0;
    Vector3 move = new Vector3(0, -30, 0);
    public GameObject coinPrefab;
    Vector3 coinOffset = new Vector3(0, 5, 0);

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().groundPounding == true && hits < 3 && coolDown <= 0)
        {
            Debug.Log(hits);
            // The drop is scaled by the frame's deltaTime, so its depth depends on frame rate: at
            // 60 fps it is 30 × 0.0167 ≈ 0.5 units.
            transform.position += move * Time.deltaTime;
            coolDown = 1.5f;
            hits++;
            if (hits == 3)
            {
                Instantiate(coinPrefab, transform.position + coinOffset, Quaternion.identity);
                Instantiate(coinPrefab, transform.position + coinOffset, Quaternion.identity);
                Instantiate(coinPrefab, transform.position + coinOffset, Quaternion.identity);
                Instantiate(coinPrefab, transform.position + coinOffset, Quaternion.identity);
                Instantiate(coinPrefab, transform.position + coinOffset, Quaternion.identity);
            }
        }
    }

    void Update()
    {
        if (coolDown > 0)
        {
            coolDown -= Time.deltaTime;
        }
    }
}
