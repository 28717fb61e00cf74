/*
 * A projectile that homes on the player each frame at speed units per second. Touching the player
 * applies damage through UpdateHealth, plays the pain sound and leaves dust. After time seconds it
 * removes itself, also leaving dust.
 */
using UnityEngine;

public class HarmProjectile : MonoBehaviour
{
    public float speed;
    public float time;
    public float damage;
    public bool rotate;
    public GameObject dustPrefab;
    TestFPS player;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // damage is passed unchanged, so its sign follows UpdateHealth, where other callers in
            // this code pass negatives for harm.
            player.StartCoroutine(player.UpdateHealth(damage));
            AudioManager.Instance.Play("MarioPain");
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so transform.position is still readable
            // here.
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
        }
    }
}
