/*
 * Turns about local X at 5 degrees per second while GameData.ttcMoving is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCFlipper : MonoBehaviour
{
    void Update()
    {
        if (GameData.ttcMoving)
        {
            transform.Rotate(new Vector3(1, 0, 0), 5 * Time.deltaTime);
        }
    }
}
