/*
 * Gives the parent Snowman a throwing behaviour driven by this radius trigger. While the player is
 * inside, the snowman turns toward them and throws a snowball every 3 seconds. When the player
 * leaves, it turns back toward the rotation this object had at start.
 */
using System.Collections;
using UnityEngine;

public class MrBlizzardRadius : MonoBehaviour
{
    Snowman snowman;
    bool playerInRadius;
    TestFPS player;
    Quaternion defaultRot;
    float throwTimer;

    public GameObject snowballPrefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRadius = true;
            // Entering resets the timer, so the first throw comes 3 seconds after entry.
            throwTimer = 3;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRadius = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // defaultRot is read from this radius object, not from the snowman, and it is the rotation
        // the snowman returns to.
        defaultRot = transform.rotation;
        snowman = GetComponentInParent<Snowman>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRadius)
        {
            // This is a full look rotation, pitch included, at up to 100 degrees per second.
            snowman.transform.rotation = Quaternion.RotateTowards(snowman.transform.rotation, Quaternion.LookRotation(player.transform.position - snowman.transform.position), 100 * Time.deltaTime);
            
            throwTimer -= Time.deltaTime;
            if (throwTimer <= 0)
            {
                snowman.GetComponent<Animator>().SetTrigger("throw");
                throwTimer = 3;
                StartCoroutine(ThrowSnowball());
            }
        }
        else
        {
            snowman.transform.rotation = Quaternion.RotateTowards(snowman.transform.rotation, defaultRot, 100 * Time.deltaTime);
        }
    }

    /// <summary>
    /// The snowball spawns at the snowman 1.25 seconds after the throw trigger. It is aimed at the
    /// player's position at that moment and handed to the prefab's DirectionalProjectile.
    /// </summary>
    IEnumerator ThrowSnowball()
    {
        yield return new WaitForSeconds(1.25f);
        Instantiate(snowballPrefab, snowman.transform.position, Quaternion.identity).GetComponent<DirectionalProjectile>().direction = (player.transform.position - snowman.transform.position).normalized;

    }
}
