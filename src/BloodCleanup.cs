/*
 * Destroys this object once the assigned particle system has stopped playing.
 */
using UnityEngine;

public class BloodCleanup : MonoBehaviour
{
    public ParticleSystem ps;

    void Update()
    {
        if (!ps.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
