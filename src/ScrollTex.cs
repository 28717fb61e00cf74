using UnityEngine;

public class ScrollTex : MonoBehaviour
{
    private Renderer mat;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        mat = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Offset grows with Time.time, so after 10 seconds both axes sit at 3; a wrapping texture
        // repeats, so only the fraction shows.
        mat.material.mainTextureOffset = new Vector2(Time.time * 0.3f, Time.time * 0.3f);
    }
}
