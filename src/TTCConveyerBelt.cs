/*
 * While ttcMoving is true, scrolls the texture of the renderer's third material along U at one
 * unit per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCConveyerBelt : MonoBehaviour
{
    public Renderer mat;

    void Start()
    {
    }

    void Update()
    {
        if (GameData.ttcMoving)
        {
            // The offset comes from Time.time, not a running total, so when movement resumes the
            // texture jumps to where it would have been.
            mat.materials[2].mainTextureOffset = new Vector2(Time.time * 1, 0);
        }
    }
}
