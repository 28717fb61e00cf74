using UnityEngine;

public class RollingChomp : MonoBehaviour
{
    private Vector3 xAxis = new Vector3(1,0,0);
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Each player contact does 30 damage; the chomp stays.
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-30));
            AudioManager.Instance.Play("MarioPain");            
        }
    }
    
    // Start is called before the first frame update
    void Start() 
    { 
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the world x axis at 100 degrees per second.
        transform.Rotate(Vector3.right, 100 * Time.deltaTime);
        
        // Removed once its PathController reports the path finished.
        if (GetComponent<PathController>().finished)
        {
            Destroy(gameObject);
        }
    }
}
