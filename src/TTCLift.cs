/*
 * Start and Update are both empty, so attaching this component has no effect on the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TTCLift : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
