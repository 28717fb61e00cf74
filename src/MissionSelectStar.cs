/*
 * Spins a mission star. While MissionSelect has flagged it as under the mouse, it shows its
 * mission name and starts that mission on a left click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionSelectStar : MonoBehaviour
{
    public int starID;
    public TextMeshProUGUI missionName;
    public Transform starTransform;
    public Vector3 maxSize;
    public Vector3 minSize;
    int grown = 0;
    public bool rayHitting;

    // Update is called once per frame
    void Update()
    {
        starTransform.Rotate(0, 0, 75 * Time.deltaTime);
        if (rayHitting)
        {
            // missionNames is indexed from zero by starID.
            missionName.text = GameData.missionNames[starID];
            if (Input.GetMouseButtonDown(0))
            {
                // currentStar is one-based, so starID 0 selects star 1.
                GameData.currentStar = starID + 1;
                // Loads the current stage's scene, then locks and hides the cursor for play.
                SceneManager.LoadScene(GameData.currentStageID);
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
    }
}
