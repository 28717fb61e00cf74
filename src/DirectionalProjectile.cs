using UnityEngine;

/// <summary>
/// A HarmProjectile that flies straight along direction instead of homing. It damages on contact
/// and expires after time seconds, leaving dust either way.
/// </summary>
public class DirectionalProjectile : HarmProjectile
{
    public Vector3 direction;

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
