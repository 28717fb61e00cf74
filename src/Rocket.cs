using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float speed;
    public Vector3 direction;
    public float damage;
    
    void OnTriggerEnter(Collider other)
    {
        // Enemies and breakables both get the HitByRay message; the rocket is removed only on such
        // hits.
        if (other.CompareTag("Enemy")|| other.CompareTag("Breakable"))
        {   
            
            other.SendMessage("HitByRay");
            Destroy(gameObject);
            
        }
    }
    
    void Start()
    {
        direction = transform.eulerAngles;
        speed = 8;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // Pushes along the local negative forward axis each physics step, 8 units of velocity
        // added per step, so speed keeps growing at the same rate on any frame rate.
        GetComponent<Rigidbody>().AddForce(transform.forward * -1 * speed, ForceMode.VelocityChange);
    }
}
