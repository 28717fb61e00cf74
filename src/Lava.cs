using UnityEngine;

public class Lava : MonoBehaviour
{
    bool burn;
    float timer;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The first burn lands on entry. With timer set to 1, another 20 damage follows each
            // second while the player stays.
            timer = 1;
            Burn();
            burn = true;
        }
        else if (other.CompareTag("BigBully"))
        {
            AudioManager.Instance.Play("Burn");
            // A BigBully entering burns: it is destroyed and leaves its dust prefab in its place.
            Instantiate(other.GetComponent<BigBully>().dustPrefab, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            burn = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (burn)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = 1;
                Burn();
            }
        }
    }

    void Burn()
    {
        AudioManager.Instance.Play("Burn");
        // Damage goes to the Player-tagged object, not the collider that entered.
        StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().UpdateHealth(-20));
    }
}
