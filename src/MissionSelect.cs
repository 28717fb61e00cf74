/*
 * Drives mouse hover on the mission select screen. It frees the cursor, shows the stage name, and
 * collects every MissionStar-tagged object. Each frame it clears the rayHitting flag on all of
 * them, then sets it on the star under the mouse. MissionSelectStar reads that flag to show its
 * name and to load the mission on a click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionSelect : MonoBehaviour
{
    Camera msCamera;
    public Transform lastHit;
    bool lastHitDealt;
    MissionSelectStar[] stars;

    public TextMeshProUGUI stageName;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        stageName.text = GameData.stageName;

        msCamera = GetComponent<Camera>();

        // The stars are collected once at start, and their order follows whatever
        // FindGameObjectsWithTag returns.
        GameObject[] starObjects = GameObject.FindGameObjectsWithTag("MissionStar");
        stars = new MissionSelectStar[starObjects.Length];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = starObjects[i].GetComponent<MissionSelectStar>();
        }
    }

    // Update is called once per frame
    void Update()
    {

        RaycastHit hit;

        foreach (MissionSelectStar star in stars)
        {
            // Clearing first means at most one star is flagged per frame, and a star loses its
            // flag as soon as the mouse leaves it.
            star.rayHitting = false;
        }

        // The ray goes from this camera through the mouse position. Only the nearest collider
        // counts, so any object in front of a star blocks it.
        if (Physics.Raycast(msCamera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.CompareTag("MissionStar"))
            {
                hit.collider.GetComponent<MissionSelectStar>().rayHitting = true;
            }
        }
    }
}
