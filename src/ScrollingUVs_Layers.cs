/*
 * Scrolls a texture on the renderer's shared material by uvAnimationRate per second, so every
 * object using that material scrolls too.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
 
    Vector2 uvOffset = Vector2.zero;
 
    void LateUpdate()
    {
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        if(GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset (textureName, uvOffset);
        }
    }
}
