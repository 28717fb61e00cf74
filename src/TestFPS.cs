using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Characters.FirstPerson;
using Random = UnityEngine.Random;

[RequireComponent(typeof (CharacterController))]
[RequireComponent(typeof (AudioSource))]
public class TestFPS : MonoBehaviour
{
    [SerializeField] public bool m_IsWalking;
    [SerializeField] public float m_WalkSpeed;
    [SerializeField] public float m_RunSpeed;
    [SerializeField] [Range(0f, 1f)] public float m_RunstepLenghten;
    [SerializeField] public float m_JumpSpeed;
    [SerializeField] public float m_StickToGroundForce;
    [SerializeField] public float m_GravityMultiplier;
    [SerializeField] public MouseLook m_MouseLook;
    [SerializeField] public bool m_UseFovKick;
    [SerializeField] public FOVKick m_FovKick = new FOVKick();
    [SerializeField] public bool m_UseHeadBob;
    [SerializeField] public float m_StepInterval;
    [SerializeField] public AudioClip[] m_FootstepSounds;
    [SerializeField] public AudioClip m_JumpSound;
    [SerializeField] public AudioClip m_LandSound;
    [SerializeField] public CurveControlledBob m_HeadBob = new CurveControlledBob();
    [SerializeField] public LerpControlledBob m_JumpBob = new LerpControlledBob();
    public TextManager textManager;
    public AudioManager audioManager;
    public GameObject panel;
    public Text text;
    public Transform raycastTransform;
    public AudioClip pistolShot;
    public bool teleport;
    public bool frozen = false;
    public GameObject pistolObject;
    public GameObject shotgunObject;
    public GameObject mushroomMineObject;
    public GameObject m16Object;
    public GameObject rocketLauncherObject;
    public GameObject sniperObject;
    public GameObject poltergustObject;
    public GameObject crosshair;
    public GameObject sniperCrosshair;
    public bool zoomedIn = false;
    public ParticleSystem pistolMuzzleFlare;
    public ParticleSystem shotgunMuzzleFlare;
    public ParticleSystem poltergustMuzzleFlare;
    public ParticleSystem m16MuzzleFlare;
    public GameObject rocketPrefab;
    public Transform rocketFirePoint;
    public bool lockControls = false;
    public float lockControlsTimer;
    public bool starSpawn = false;
    public GameObject targetStar;
    public bool groundPounding = false;
    public bool swimming = false;
    public Vector3 forceInfluence;
    public GameObject mushroomMinePrefab;
    public RawImage bloodSplatter;
    public RawImage bloodSplatterCritical;
    public bool buying = false;
    bool weaponUpdate = false;
    float fireTimer = 0;
    Coroutine fovKickRoutine;
    public float prevFOV = 60f;
    public float jetpackTimer = 0f;
    public AudioSource wingCapMusic;
    public GameObject crushedPanel;
    public bool slide;
    public float health = 100f;
    public float regenTimer = 1f;

    public IEnumerator UpdateHealth(float amount)
    {
        health += amount;
        regenTimer = 1f;
        bloodSplatter.color = new Color(bloodSplatter.color.r, bloodSplatter.color.g, bloodSplatter.color.b, Remap(health, 0f, 100f, 1f, 0f));

        if (health <= 30f)
        {
            bloodSplatterCritical.color = new Color(bloodSplatterCritical.color.r, bloodSplatterCritical.color.g, bloodSplatterCritical.color.b, Remap(health, 0f, 30f, 1f, 0f));
        }
        
        if (health <= 0f)
        {
            Warp.previousWarpID = GameData.currentStageID;
            GameObject.Find("WipeManager").GetComponent<WipeManager>().PlayFadeOut();
            yield return new WaitForSeconds(0.75f);
            
            switch (GameData.currentStageID)
            {
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    SceneManager.LoadScene(3);
                    break;
                case 15:
                    SceneManager.LoadScene(4);
                    break;
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    SceneManager.LoadScene(5);
                    break;
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31: 
                case 32:
                case 33:
                case 34:
                case 35:
                    SceneManager.LoadScene(6);
                    break;
                default:
                    SceneManager.LoadScene(3);
                    break;
            }
        }
    }

    public float Remap (float value, float from1, float to1, float from2, float to2) {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    // Use this for initialization
    private void Start()
    {
        m_CharacterController = GetComponent<CharacterController>();
        m_Camera = Camera.main;
        m_OriginalCameraPosition = m_Camera.transform.localPosition;
        m_FovKick.Setup(m_Camera);
        m_HeadBob.Setup(m_Camera, m_StepInterval);
        m_StepCycle = 0f;
        m_NextStep = m_StepCycle/2f;
        m_Jumping = false;
        m_AudioSource = GetComponent<AudioSource>();
		m_MouseLook.Init(transform, m_Camera.transform);
        teleport = true;
        
        Warp.currentWarpID = SceneManager.GetActiveScene().buildIndex;
        frozen = false;
        lockControls = false;
        starSpawn = false;
        health = 100f;

        if (Warp.previousWarpID != -1)
        {
            switch (Warp.currentWarpID)
            {
                case 1:
                    break;
                case 2:
                    switch (Warp.previousWarpID)
                    {
                        case 1:
                            transform.position = new Vector3(11.62551f, -82f, 163.2655f);
                            break;
                        case 3:
                            transform.position = new Vector3(4.673271f, -77.62634f, 97.16113f);
                            break;
                        case 5:
                            transform.position = new Vector3(-23.26f, -88.47f, 97.96f);
                            break;
                    }

                    break;
                case 3:
                    switch (Warp.previousWarpID)
                    {
                        case 2:
                            transform.position = new Vector3(-1.68f, 30.88f, 152.76f);
                            break;
                        case 4:
                            transform.position = new Vector3(-2.63f, 29.85f, 86.57527f);
                            break;
                        case 5:
                            transform.position = new Vector3(-2.63f, 20.13f, 141.59f);
                            break;
                        case 6:
                            transform.position = new Vector3(-2.5f, 35.8f, 126.11f);
                            break;
                        case 7:
                            transform.position = new Vector3(36.48f, 33.742f, 130.397f); 
                            break;
                        case 8:
                            transform.position = new Vector3(-14.76f, 27.735f, 92.93f); 
                            break;
                        case 9: 
                        case 10:
                            transform.position = new Vector3(-51.64f, 33.79f, 132.49f); 
                            break;
                        case 11: 
                        case 12:
                            transform.position = new Vector3(9.48f, 26.741f, 94.53f);
                            break;
                        case 13: 
                        case 14:
                            transform.position = new Vector3(37.67f, 37.99f, 96.14f);
                            break;
                    }

                    break;
                case 4:
                    break;
                case 5:
                    switch (Warp.previousWarpID)
                    {
                        case 3:
                            transform.position = new Vector3(9.23f, -12.56f, -17.15f);
                            break;
                        case 16: 
                        case 17:
                            transform.position = new Vector3(27.19131f, -13.642f, -41.3f);
                            break;
                        case 18: 
                        case 19:
                            transform.position = new Vector3(12.78f, -13.642f, -63.49f);
                            break;
                        case 20:
                            transform.position = new Vector3(-29.874f, -15.591f, -54.39f);
                            break;
                        case 21:
                            transform.position = new Vector3(-46.67f, -12.64f, -9.73f);
                            break;
                        case 22: 
                        case 23:
                            transform.position = new Vector3(-35.3f, -12.64f, -9.73f);
                            break;
                    }

                    break;
                case 6:
                    switch (Warp.previousWarpID)
                    {
                        case 3:
                            transform.position = new Vector3(-7.87f, 46.96f, 89.45f);
                            break;
                        case 24:
                            transform.position = new Vector3(-11.35f, 53.096f, 65.76f);
                            break;
                        case 25:
                        case 26:
                        case 27:
                             transform.position = new Vector3(24.93f, 54.453f, 80.68f);
                            break;
                        case 28: 
                        case 29:
                            transform.position = new Vector3(-10.82f, 53.089f, 96.47f);
                            break;
                        case 30: 
                        case 31:
                            transform.position = new Vector3(-48.39f, 54.919f, 64.66f);
                            break;
                        case 32:
                            transform.position = new Vector3(-15.25f, 62.42f, 120.14f);
                            break;
                        case 33:
                            transform.position = new Vector3(9.9f, 68.797f, 116.86f);
                            break;
                        case 34:
                        case 35:
                            transform.position = new Vector3(-14.97f, 86.953f, 39.75f);
                            break;
                    }
                    
                    break;
                case 17:
                    if (GameData.specialWarpID == 1)
                    {
                        transform.position = new Vector3(110.16f, 210.2f, -64.16f);
                    }
                    else
                    {
                        transform.position = new Vector3(110.34f, 172.336f, -18.6f);
                    }
                    break;
                case 30:
                    if (GameData.specialWarpID == 0)
                    {
                        transform.position = new Vector3(-150.1f, 154.66f, -31.4f);
                    }
                    else
                    {
                        transform.position = new Vector3(-109.787f, 165.687f, -47.044f);
                    }
                    break;
                case 25:
                    if (GameData.specialWarpID == 0)
                    {
                         transform.position = new Vector3(169.44f, 171.24f, 83.68f);
                    }
                    else if (GameData.specialWarpID == 1)
                    {
                        transform.position = new Vector3(142.29f, 184.21f, -119.17f);
                    }
                    else if (GameData.specialWarpID == 2)
                    {
                         transform.position = new Vector3(106.48f, 220.21f, -79.17f);
                    }
                    else if (GameData.specialWarpID == 3)
                    {
                         transform.position = new Vector3(-32.8f, 191.56f, -111.81f);
                    }
                    else if (GameData.specialWarpID == 4)
                    {
                         transform.position = new Vector3(56.04f, 205.667f, -9.91f);                       
                    }

                    break;
                case 26:
                    if (GameData.specialWarpID == 0)
                    {
                        transform.position = new Vector3(197.55f, 238.34f, 370.33f);
                    }
                    else if (GameData.specialWarpID == 1)
                    {
                        transform.position = new Vector3(197f, 235.27f, 363.05f);                                      
                    }
                    else if (GameData.specialWarpID == 2)
                    {
                        transform.position = new Vector3(195.35f, 238.5f, 362.02f);
                    }  
                    else if (GameData.specialWarpID == 3)
                    {
                        transform.position = new Vector3(184.58f, 237.08f, 360.88f);
                    }

                    break;
                case 27:
                    if (GameData.specialWarpID == 1)
                    {
                        transform.position = new Vector3(195.11f, 270.27f, 371.58f);
                    }
                    else
                    {
                        transform.position = new Vector3(188.89f, 247.99f, 395.99f);
                    }
                    break;
            }
        }

        weaponUpdate = true;
        GameData.currentWeaponIndex--;
    }

    // Update is called once per frame
    private void Update()
    {
        if (fireTimer > 0)
        {
            fireTimer-=Time.deltaTime;
        }
        
        //Health regen
        if (health < 100f)
        {
            regenTimer-=Time.deltaTime;
            if (regenTimer <= 0f)
            {
                StartCoroutine(UpdateHealth(5f));
            }
        }
        
        if (lockControls && lockControlsTimer > 0f)
        {
            lockControlsTimer-= Time.deltaTime;
            if (lockControlsTimer <= 0f)
            {
                lockControls = false;
            }
        }
        
        if (!frozen && !lockControls)
        {
            if (!textManager.textActive && !buying) {
                RotateView();
                // the jump state needs to read here to make sure it is not missed
                if (!m_Jump) {
                    m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
                }

                if (!m_PreviouslyGrounded && m_CharacterController.isGrounded) {
                    StartCoroutine(m_JumpBob.DoBobCycle());
                    PlayLandingSound();
                    m_MoveDir.y = 0f;
                    m_Jumping = false;
                }

                if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded) {
                    m_MoveDir.y = 0f;
                }

                m_PreviouslyGrounded = m_CharacterController.isGrounded;

                if (Input.GetButtonDown("Fire1")) {
                    switch (GameData.inventory[GameData.currentWeaponIndex]) {
                        case Weapon.PISTOL:
                            if (fireTimer <= 0f)
                            {
                                pistolObject.GetComponent<Animator>().SetTrigger("fire");
                                audioManager.Play("Deagle");
                                pistolMuzzleFlare.Play();
                                if (Physics.Raycast(raycastTransform.position, raycastTransform.forward, out RaycastHit hit, 1e6f)) {
                                    if (hit.transform.CompareTag("Breakable") || hit.transform.CompareTag("Enemy")) {
                                        hit.transform.SendMessage("HitByRay");
                                    }
                                }

                                fireTimer = 0.6f;
                            }

                            break;
                        case Weapon.SHOTGUN:
                            if (fireTimer <= 0f)
                            {
                                shotgunObject.GetComponent<Animator>().SetTrigger("shoot");
                                audioManager.Play("Shotgun");
                                shotgunMuzzleFlare.Play();
                                if (Physics.Raycast(raycastTransform.position, raycastTransform.forward, out RaycastHit hit, 1e6f)) {
                                    if (hit.transform.CompareTag("Breakable") || hit.transform.CompareTag("Enemy") || hit.transform.CompareTag("BigBully")) {
                                        hit.transform.SendMessage("HitByRay");
                                    }
                                }
                         
                                fireTimer = 2f;
                            }
                            break;
                        case Weapon.POLTERGUST:
                            if (fireTimer <= 0f)
                            {
                                AudioManager.Instance.Play("Poltergust");
                                poltergustObject.GetComponent<Animator>().SetTrigger("shoot");
                                poltergustMuzzleFlare.Play();
                                if (Physics.Raycast(raycastTransform.position, raycastTransform.forward, out RaycastHit hit, 1e6f)) {
                                    if (hit.transform.CompareTag("Breakable") || hit.transform.CompareTag("Enemy")) {
                                        hit.transform.SendMessage("HitByRay");
                                    }
                                }

                                fireTimer = 1f;
                            }

                            break;
                        case Weapon.SNIPER:
                            if (fireTimer <= 0f && zoomedIn) {
                                AudioManager.Instance.Play("Sniper");
                                if (Physics.Raycast(raycastTransform.position, raycastTransform.forward, out RaycastHit hit, 1e9f)) {
                                    if (hit.transform.CompareTag("Breakable") || hit.transform.CompareTag("Enemy")) {
                                        hit.transform.SendMessage("HitByRay");
                                    }
                                }

                                fireTimer = 1.25f;
                            }

                            break;
                        case Weapon.ROCKETLAUNCHER:
                            if (fireTimer <= 0f)
                            {
                                Instantiate(rocketPrefab, rocketFirePoint.position, rocketFirePoint.rotation);
                                AudioManager.Instance.Play("RocketLauncher");
                                rocketLauncherObject.GetComponent<Animator>().SetTrigger("shoot");
                                fireTimer = 3f;
                            }

                            break;
                        case Weapon.M16:
                            if (fireTimer <= 0f)
                            {
                                AudioManager.Instance.Play("M16");
                                m16Object.GetComponent<Animator>().SetTrigger("shoot");
                                m16MuzzleFlare.Play();
                                if (Physics.Raycast(raycastTransform.position, raycastTransform.forward, out RaycastHit hit, 1e6f)) {
                                    if (hit.transform.CompareTag("Breakable") || hit.transform.CompareTag("Enemy")) {
                                        hit.transform.SendMessage("HitByRay");
                                    }
                                }
                            }

                            break;
                        case Weapon.LANDMINE:
                            if (m_CharacterController.isGrounded) {
                                GameData.inventoryCount[GameData.currentWeaponIndex]--;
                                Instantiate(mushroomMinePrefab, transform.position + new Vector3(0, -1f, 0), Quaternion.Euler(-90, transform.eulerAngles.y, 0));
                                if (GameData.inventoryCount[GameData.currentWeaponIndex] == 0) {
                                    //switch items
                                    //save inventory in a list while the next item is selected. 

                                    //load all but the current item
                                    //set current item properly

                                    //Stash our inventory
                                    var items = new System.Collections.Generic.List<Weapon>();
                                    var itemCount = new System.Collections.Generic.List<int>();
                                    var index = GameData.currentWeaponIndex + 1;

                                    var itemToStore = GameData.inventory[index];

                                    while (itemToStore != Weapon.NONE) {
                                        items.Add(GameData.inventory[index]);
                                        itemCount.Add(GameData.inventoryCount[index]);
                                        itemToStore = GameData.inventory[++index];
                                    }

                                    //Remove the end
                                    GameData.inventory[index - 1] = Weapon.NONE;

                                    //Put our inventory back in order
                                    for (var i = 0; i < itemCount.Count; i++) {
                                        GameData.inventory[GameData.currentWeaponIndex + i] = items[i];
                                        GameData.inventoryCount[GameData.currentWeaponIndex + i] = itemCount[i];
                                    }


                                    //Handle the last option manually
                                    if (items.Count == 0)
                                        GameData.inventory[GameData.currentWeaponIndex] = Weapon.NONE;

                                    weaponUpdate = true;
                                }
                            }

                            break;
                    }
                }

                if (Input.GetKeyDown(KeyCode.LeftControl) && !m_CharacterController.isGrounded && !swimming)
                {
                    groundPounding = true;
                    lockControls = true;
                    m_MoveDir = Vector3.zero;
                    audioManager.Play("MarioWa");
                }
                
                if (Input.GetKey(KeyCode.P) && Input.GetKeyDown(KeyCode.V) || Input.GetKeyDown(KeyCode.P) && Input.GetKey(KeyCode.V))
                {
                    StartCoroutine(UpdateHealth(-5f));
                    //Give all items
                    GameData.inventory[0] = Weapon.PISTOL;
                    GameData.inventory[1] = Weapon.LANDMINE;
                    GameData.inventoryCount[1] = 6;
                    GameData.inventory[2] = Weapon.SHOTGUN;
                    GameData.inventory[3] = Weapon.POLTERGUST;
                    GameData.inventory[4] = Weapon.SNIPER;
                    GameData.inventory[5] = Weapon.M16;
                    GameData.inventory[6] = Weapon.ROCKETLAUNCHER;  
                }

                if (Input.GetKeyDown(KeyCode.Q) && !zoomedIn || weaponUpdate) {
                    GameData.currentWeaponIndex++;
                    if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.NONE) {
                        GameData.currentWeaponIndex = 0;
                    }

                    switch (GameData.inventory[GameData.currentWeaponIndex]) {
                        case Weapon.SNIPER:
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(false);
                            poltergustObject.SetActive(false);
                            sniperObject.SetActive(true);
                            break;
                        case Weapon.POLTERGUST:
                            sniperObject.SetActive(false);
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(false);
                            poltergustObject.SetActive(true);
                            break;
                        case Weapon.PISTOL:
                            sniperObject.SetActive(false);
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(true);
                            pistolObject.GetComponent<Animator>().SetTrigger("draw");
                            fireTimer = 0.4f;
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(false);
                            poltergustObject.SetActive(false);
                            break;
                        case Weapon.SHOTGUN:
                            sniperObject.SetActive(false);
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(true);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(false);
                            poltergustObject.SetActive(false);
                            break;
                        case Weapon.LANDMINE:
                            sniperObject.SetActive(false);
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(true);
                            m16Object.SetActive(false);
                            poltergustObject.SetActive(false);
                            break;
                        case Weapon.M16:
                            sniperObject.SetActive(false);
                            rocketLauncherObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(true);
                            poltergustObject.SetActive(false);
                            break;
                        case Weapon.ROCKETLAUNCHER:
                            sniperObject.SetActive(false);
                            pistolObject.SetActive(false);
                            shotgunObject.SetActive(false);
                            mushroomMineObject.SetActive(false);
                            m16Object.SetActive(false);
                            rocketLauncherObject.SetActive(true);
                            poltergustObject.SetActive(false);
                            break;
                            
                    }

                    weaponUpdate = false;
                }

                if (Input.GetButtonDown("Fire2")) {
                    if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.SNIPER) {
                        if (sniperObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                        {
                            StartCoroutine(ZoomInHideGun());
                            sniperObject.GetComponent<Animator>().SetTrigger("aim");
                        }
                    }
                }

                if (Input.GetButtonUp("Fire2")) {
                    if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.SNIPER) {
                        if (sniperObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Aim")) {
                            foreach (SkinnedMeshRenderer skinnedRenderedMesh in sniperObject.GetComponentsInChildren<SkinnedMeshRenderer>()) {
                                skinnedRenderedMesh.enabled = true;
                            }
                            sniperObject.GetComponent<Animator>().SetTrigger("return");
                            sniperCrosshair.SetActive(false);
                            crosshair.SetActive(true);
                            zoomedIn = false;
                            m_Camera.fieldOfView = prevFOV;
                        }
                    }
                }
            }
            else
            {
                //conversation mode
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    if (textManager.activeTextIndex == textManager.activeTextStrings.Length)
                    {
                        textManager.textActive = false;
                        panel.GetComponent<Animator>().SetBool("textFinished", true);
                        return;
                    }
                    text.text = textManager.activeTextStrings[textManager.activeTextIndex++];
                }
            }   
        }
    }

    IEnumerator ZoomInHideGun() {
        yield return new WaitForSeconds(0.2f);
        foreach (SkinnedMeshRenderer skinnedRenderedMesh in sniperObject.GetComponentsInChildren<SkinnedMeshRenderer>()) {
            skinnedRenderedMesh.enabled = false;
        }
        sniperCrosshair.SetActive(true);
        crosshair.SetActive(false);
        zoomedIn = true;
        prevFOV = m_Camera.fieldOfView;
        m_Camera.fieldOfView = 15f;
    }

    private void PlayLandingSound()
    {
        m_AudioSource.clip = m_LandSound;
        m_AudioSource.Play();
        m_NextStep = m_StepCycle + .5f;
    }


    private void FixedUpdate()
    {
        if (groundPounding)
        {
            if (m_CharacterController.isGrounded || swimming)
            {
                audioManager.Play("Stomp");
                groundPounding = false;
                lockControls = false;
            }
        }
        
        //fly to star
        if (starSpawn)
        {
            m_Camera.transform.position = targetStar.transform.position + new Vector3(5f, 1.5f, 5f);
            m_Camera.transform.rotation =  Quaternion.LookRotation(targetStar.transform.position - m_Camera.transform.position);
        }
        
        
        if (!frozen)
        {
            if (!textManager.textActive && !swimming && !buying && jetpackTimer <= 0f)
            {
                float speed;
                GetInput(out speed);
                // always move along the camera forward as it is the direction that it being aimed at
                Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

                // get a normal for the surface that is being touched to move along it
                RaycastHit hitInfo;
                Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                                   m_CharacterController.height/2f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
                desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;
                m_MoveDir.x = desiredMove.x*speed;
                m_MoveDir.z = desiredMove.z*speed;


                if (m_CharacterController.isGrounded) {
                    m_MoveDir.y = -m_StickToGroundForce;

                    if (m_Jump) {
                        m_MoveDir.y = m_JumpSpeed;
                        PlayJumpSound();
                        m_Jump = false;
                        m_Jumping = true;
                    }
                }
                else {
                    m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
                }

                if (forceInfluence != Vector3.zero)
                {
                    m_CharacterController.Move(forceInfluence);
                    forceInfluence = Vector3.zero;
                }
                if (!teleport)
                {
                    m_CollisionFlags = m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);
                }
                else
                {
                    teleport = false;
                }

                ProgressStepCycle(speed);
                UpdateCameraPosition(speed);

                m_MouseLook.UpdateCursorLock();
            }
            else if (swimming && !textManager.textActive)
            {
                float speed;
                GetInput(out speed);
                // always move along the camera forward as it is the direction that it being aimed at
                Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

                // get a normal for the surface that is being touched to move along it
                RaycastHit hitInfo;
                Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                                   m_CharacterController.height/2f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
                desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;
                m_MoveDir.x = desiredMove.x*speed;
                m_MoveDir.z = desiredMove.z*speed;
                
                if (Input.GetKey(KeyCode.Space))
                {
                    m_MoveDir.y += 1.5f;
                    if (m_MoveDir.y > 8.5f)
                    {
                        m_MoveDir.y = 1.5f;
                    }
                }
                else if (Input.GetKey(KeyCode.LeftControl))
                {
                    m_MoveDir.y -= 3.0f;
                    if (m_MoveDir.y < -8.5f)
                    {
                        m_MoveDir.y = -1.5f;
                    }
                }
                else
                {
                    m_MoveDir.y -= 1.0f;
                    if (m_MoveDir.y < -1f)
                    {
                        m_MoveDir.y = -1f;
                    }
                }

                if (!teleport)
                {
                    m_CollisionFlags = m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);
                }
                else
                {
                    teleport = false;
                }
                UpdateCameraPosition(speed);
                m_MouseLook.UpdateCursorLock();
            }
            else if (jetpackTimer > 0f)
            {
                jetpackTimer -= Time.deltaTime;
                if (jetpackTimer <= 0f)
                {
                    wingCapMusic.Stop();
                    GameObject.Find("Music").GetComponent<AudioSource>().UnPause();
                }
                float speed;
                GetInput(out speed);
                // always move along the camera forward as it is the direction that it being aimed at
                Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

                // get a normal for the surface that is being touched to move along it
                RaycastHit hitInfo;
                Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                                   m_CharacterController.height/2f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
                desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;
                m_MoveDir.x = desiredMove.x*speed;
                m_MoveDir.z = desiredMove.z*speed;
                
                if (Input.GetKey(KeyCode.Space))
                {
                    m_MoveDir.y += 6.5f;
                    if (m_MoveDir.y > 12.5f)
                    {
                        m_MoveDir.y = 1.5f;
                    }
                }
                
                m_MoveDir.y -= 3.0f;
                if (m_MoveDir.y < -8.5f)
                {
                    m_MoveDir.y = -1.5f;
                }

                if (!teleport)
                {
                    m_CollisionFlags = m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);
                }
                else
                {
                    teleport = false;
                }
                UpdateCameraPosition(speed);
                m_MouseLook.UpdateCursorLock();
            }
        }
        
        GameData.playerPos = transform.position;
        
    }


    private void PlayJumpSound()
    {
        m_AudioSource.clip = m_JumpSound;
        m_AudioSource.Play();
    }


    private void ProgressStepCycle(float speed)
    {
        if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
        {
            m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
                         Time.fixedDeltaTime;
        }

        if (!(m_StepCycle > m_NextStep))
        {
            return;
        }

        m_NextStep = m_StepCycle + m_StepInterval;
        if (!slide)
        {
            PlayFootStepAudio();
        }
    }


    private void PlayFootStepAudio()
    {
        if (!m_CharacterController.isGrounded)
        {
            return;
        }
        // pick & play a random footstep sound from the array,
        // excluding sound at index 0
        int n = Random.Range(1, m_FootstepSounds.Length);
        m_AudioSource.clip = m_FootstepSounds[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);
        // move picked sound to index 0 so it's not picked next time
        m_FootstepSounds[n] = m_FootstepSounds[0];
        m_FootstepSounds[0] = m_AudioSource.clip;
    }


    public void UpdateCameraPosition(float speed)
    {
        Vector3 newCameraPosition;
        if (!m_UseHeadBob)
        {
            return;
        }
        if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
        {
            m_Camera.transform.localPosition =
                m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                   (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
            newCameraPosition = m_Camera.transform.localPosition;
            newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
        }
        else
        {
            newCameraPosition = m_Camera.transform.localPosition;
            newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
        }
        m_Camera.transform.localPosition = newCameraPosition;
    }


    public void GetInput(out float speed)
    {
        // Read input
        float horizontal = 0f;
        float vertical = 0f;
        if (!lockControls)
        {
            horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
            vertical = CrossPlatformInputManager.GetAxis("Vertical");
        }
        

        bool waswalking = m_IsWalking;

#if !MOBILE_INPUT
        // On standalone builds, walk/run speed is modified by a key press.
        // keep track of whether or not the character is walking or running
        m_IsWalking = !Input.GetKey(KeyCode.LeftShift);
#endif
        // set the desired speed to be walking or running
        speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
        m_Input = new Vector2(horizontal, vertical);

        // normalize input if it exceeds 1 in combined length:
        if (m_Input.sqrMagnitude > 1) {
            m_Input.Normalize();
        }

        // handle speed change to give an fov kick
        // only if the player is going to a run, is running and the fovkick is to be used
        if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0) {
            if (fovKickRoutine != null) {
                StopCoroutine(fovKickRoutine);
            }
            fovKickRoutine = StartCoroutine(!m_IsWalking ? m_FovKick.FOVKickUp() : m_FovKick.FOVKickDown());
        }
    }


    private void RotateView()
    {
        m_MouseLook.LookRotation (transform, m_Camera.transform);
    }


    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;
        //dont move the rigidbody if the character is on top of it
        if (m_CollisionFlags == CollisionFlags.Below)
        {
            return;
        }

        if (body == null || body.isKinematic)
        {
            return;
        }
        body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
    }

    public CharacterController m_CharacterController;
    private CollisionFlags m_CollisionFlags;
    public bool m_PreviouslyGrounded;
    bool m_Jump;
    private float m_YRotation;
    private Vector2 m_Input;
    public Vector3 m_MoveDir = Vector3.zero;
    private Vector3 m_OriginalCameraPosition;
    private float m_StepCycle;
    private float m_NextStep;
    private bool m_Jumping;
    private AudioSource m_AudioSource;
    public Camera m_Camera;
}
