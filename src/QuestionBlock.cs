/*
 * When HitByRay runs, spawns objectCount copies of objectPrefab and one dust cloud at the block's
 * position, plays "BreakableBox" through the AudioManager found in Start, then destroys the block.
 */
using UnityEngine;

public class QuestionBlock : MonoBehaviour
{
    public GameObject objectPrefab;
    public int objectCount;
    AudioManager audioManager;
    public GameObject dustCloudPrefab;

    // Start is called before the first frame update
    void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    void HitByRay()
    {
        // A count of zero or less spawns nothing, yet the block still breaks.
        for (int i = 0; i < objectCount; i++)
        {
            Instantiate(objectPrefab, transform.position, Quaternion.identity);
        }

        audioManager.Play("BreakableBox");

        Instantiate(dustCloudPrefab, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
