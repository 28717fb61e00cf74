using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps this object active only in the run whose selected star equals star, and disables it in
/// every other run.
/// </summary>
public class StarRequirement : MonoBehaviour
{
    public int star;
    // Start is called before the first frame update
    void Start()
    {
        if (GameData.currentStar != star)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
