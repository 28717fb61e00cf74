/*
 * Pops the coin up at 5 units/s on spawn and picks a random push, each axis in -300 to 299. Each
 * frame it spins the model and applies that push scaled by frame time.
 */
using UnityEngine;

public class PhysicsCoin : Coin
{
    public Rigidbody rb;

    private Vector3 direction;

    private void Start()
    {
        rb.AddForce(0,5,0,ForceMode.VelocityChange);
        direction = new Vector3(Random.Range(-300,300),Random.Range(-300,300),Random.Range(-300,300));

        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    private void Update()
    {
        coinTransform.Rotate(0,0,75*Time.deltaTime);
        rb.AddForce(direction * Time.deltaTime);
    }
}
