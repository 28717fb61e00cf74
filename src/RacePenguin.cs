using UnityEngine;

/// <summary>
/// Has no behaviour in this class.
/// </summary>
public class RacePenguin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
