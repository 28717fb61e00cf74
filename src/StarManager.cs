/*
 * Runs the cut-scene around a newly spawned star and shows the star-get panel when Star asks for
 * it. StartSpawnStar starts SpawnStar on this manager. SpawnStar cancels the player's sniper zoom,
 * creates a Star from the prefab with the given id, then freezes the player and hides the gun
 * camera and crosshair for four seconds. Afterwards it restores them, puts back the saved camera
 * pose and rebuilds the camera's head-bob offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarManager : MonoBehaviour
{
    // Panel
    public GameObject panel;
    public GameObject starPrefab;

    // Player data
    private TestFPS player;
    public Camera gunCam;
    public GameObject crosshair;

    // Start is called before the first frame update
    public void Start()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        player = playerObj.GetComponent<TestFPS>();
        // The paths are built from the player object's name, so they resolve only when GunCamera
        // and CrosshairCanvas/Crosshair sit under it at exactly these paths. They overwrite
        // anything assigned to these fields in the Inspector.
        gunCam = GameObject.Find(playerObj.name + "/GunCamera").GetComponent<Camera>();
        crosshair = GameObject.Find(playerObj.name + "/CrosshairCanvas/Crosshair");
    }

    public void PlayStarGetAnim()
    {
        panel.SetActive(true);
    }

    public void StartSpawnStar(Vector3 pos, Quaternion rot, int starId)
    {
        // Running the coroutine on this manager keeps it going even if the caller's own object is
        // disabled or destroyed during the four seconds.
        StartCoroutine(SpawnStar(pos, rot, starId));
    }

    public IEnumerator SpawnStar(Vector3 position, Quaternion rotation, int starId)
    {
        // Undoes the zoomed sniper state before the cut-scene: it re-enables the weapon meshes,
        // triggers the return animation, swaps back to the normal crosshair and resets the field
        // of view to 60.
        foreach (SkinnedMeshRenderer mesh in player.sniperObject.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            mesh.enabled = true;
        }
        player.sniperObject.GetComponent<Animator>().SetTrigger("return");
        player.sniperCrosshair.SetActive(false);
        player.crosshair.SetActive(true);
        player.zoomedIn = false;
        player.m_Camera.fieldOfView = 60;
        GameObject obj = Instantiate(starPrefab, position, rotation);
        Star star = obj.GetComponent<Star>();
        star.id = starId;

        // Copies of the camera pose, written back after the cut-scene.
        Vector3 cameraPosition = player.m_Camera.transform.position;
        Quaternion cameraRotation = player.m_Camera.transform.rotation;

        // frozen and starSpawn are set together here and cleared together after the wait, so
        // TestFPS sees both flags change at once.
        player.frozen = true;
        player.starSpawn = true;
        gunCam.gameObject.SetActive(false);
        crosshair.SetActive(false);

        player.targetStar = obj;

        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("StarSpawn");

        yield return new WaitForSeconds(4f);

        gunCam.gameObject.SetActive(true);
        crosshair.SetActive(true);
        player.frozen = false;
        player.starSpawn = false;
        // After the wait, the saved pose is written back and the local position is rebuilt from
        // head-bob, driven by velocity plus input speed (scaled by m_RunstepLenghten when not
        // walking), with the jump-bob offset subtracted on y.
        player.m_CharacterController.Move(player.m_MoveDir * Time.deltaTime * 0.0001f);
        player.m_Camera.transform.position = cameraPosition;
        player.m_Camera.transform.rotation = cameraRotation;
        float speed;
        player.GetInput(out speed);
        player.m_Camera.transform.localPosition = player.m_HeadBob.DoHeadBob(player.m_CharacterController.velocity.magnitude + (speed * (player.m_IsWalking ? 1f : player.m_RunstepLenghten)));
        Vector3 newCameraPosition = player.m_Camera.transform.localPosition;
        newCameraPosition.y = player.m_Camera.transform.localPosition.y - player.m_JumpBob.Offset();
        player.m_Camera.transform.localPosition = newCameraPosition;
        player.m_PreviouslyGrounded = true;
    }
}
