/*
 * Swaps the scene fog for a blue underwater fog while the player is below the surface of the last
 * water body entered, and restores the fog captured at start otherwise.
 */
using UnityEngine;

public class WaterFogCheck : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance checks the same most recent body; null until the player enters
    /// one.
    /// </summary>
    static Transform currentWaterBody;
    Transform playerTransform;
    float prevFogDensity;
    Vector4 prevFogColor;
    float waterFogDensity = 0.04f;
    Vector4 waterFogColor = new Vector4(0.2f, 0.4f, 0.8f, 0.5f);
    /// <summary>
    /// The surface line sits 1 unit below the body's origin; for a body at y 10, fog switches when
    /// the player is under y 9.
    /// </summary>
    float offset = -1;

    /// <summary>
    /// The player entering sets this body.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            currentWaterBody = transform;
        }
    }

    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        prevFogDensity = RenderSettings.fogDensity;
        prevFogColor = RenderSettings.fogColor;
    }

    void Update()
    {
        if (currentWaterBody != null)
        {
            if (playerTransform.position.y < currentWaterBody.position.y + offset)
            {
                RenderSettings.fogDensity = waterFogDensity;
                RenderSettings.fogColor = waterFogColor;
            }
            else
            {
                RenderSettings.fogDensity = prevFogDensity;
                RenderSettings.fogColor = prevFogColor;
            }
        }
    }
}
