/*
 * Turns continuously about local Y at 20 degrees per second, whether or not ttcMoving is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCCog : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, 20 * Time.deltaTime);
    }
}
