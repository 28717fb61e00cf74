using UnityEngine;

/// <summary>
/// Projectile that flies straight along direction, damages on contact and expires after time
/// seconds, leaving dust either way.
/// </summary>
public class DirectionalProjectile : MonoBehaviour
{
    public float speed;
    public float time;
    public float damage;
    public GameObject dustPrefab;
    public Vector3 direction;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // damage is passed as given, so it must be negative to hurt the player.
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(damage));
            AudioManager.Instance.Play("MarioPain");
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(gameObject);
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
        }
    }
}
