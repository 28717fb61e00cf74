using UnityEngine;

public class SSLScrollingTextures : MonoBehaviour
{
    
    private Renderer mats;
    
    // Start is called before the first frame update
    private void Start()
    {
        mats = GetComponentInChildren<Renderer>();
        
    }

    // Update is called once per frame
    private void Update()
    {
        // Material slots 11 and 16 must exist on the first child renderer; 11 scrolls vertically,
        // 16 diagonally, 0.3 units per second.
        mats.materials[11].SetTextureOffset("_MainTex", new Vector2(0, Time.time * .3f));
        mats.materials[16].SetTextureOffset("_MainTex", new Vector2(Time.time * .3f, Time.time * .3f));
    
    }
}
