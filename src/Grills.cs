/*
 * An empty component; Start and Update do nothing.
 */
using UnityEngine;

public class Grills : MonoBehaviour
{    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
