/*
 * Hazard that orbits point at 300 degrees per second. Touching the player plays a zap, locks their
 * controls for one second, deals 20 damage and pauses the orbit for two seconds.
 */
using UnityEngine;

public class Amp : MonoBehaviour
{
    public Transform point;
    public Quaternion rot;
    float waitTimer;

    void Start()
    {
        rot = transform.rotation;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Zap!");
            GetComponent<AudioSource>().Play();
            waitTimer = 2;
            other.GetComponent<TestFPS>().lockControls = true;
            other.GetComponent<TestFPS>().lockControlsTimer = 1;
            GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("MarioPain");
            StartCoroutine(other.GetComponent<TestFPS>().UpdateHealth(-20));
        }
    }

    void Update()
    {
        if (waitTimer > 0)
        {
            waitTimer -= Time.deltaTime;
            return;
        }

        transform.RotateAround(point.position, Vector3.up, 300 * Time.deltaTime);
        // RotateAround also turns the object, so the rotation saved in Start is restored to keep
        // its facing fixed.
        transform.rotation = rot;
    }
}
