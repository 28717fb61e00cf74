/*
 * Drives a boss with a per-frame state machine. Once the player lands, it speaks an opening
 * dialogue, then chases the player on the NavMesh for 10 seconds. It then picks fire breath or a
 * slash at random and goes back to chasing when the animator reaches BowserIdle. Player contact
 * moves it to WAIT, and ray and mine hits lower health through CheckHealth; at zero it plays a
 * closing dialogue, hides its body and enters KILLED. KILLED waits for the TextManager to report
 * no active text, then drops a reward chosen by bowserType and destroys the boss.
 */
using UnityEngine;
using UnityEngine.AI;
using TMPro;
using UnityEngine.UI;

public class GigaBowser : MonoBehaviour
{
    /// <summary>
    /// Update runs only the branch for this value; OnTriggerEnter and CheckHealth also overwrite it
    /// from outside the loop.
    /// </summary>
    public BowserState state;
    /// <summary>
    /// Selects the starting health in Start, the dialogue lines in Update and CheckHealth, and the
    /// reward dropped in KILLED.
    /// </summary>
    public BowserType bowserType;
    public NavMeshAgent agent;
    public Animator animator;
    private TestFPS player;
    public GameObject creditsStarPrefab;
    public GameObject largeBloodPrefab;
    public GameObject downstairsKeyPrefab;
    public GameObject upstairsKeyPrefab;
    /// <summary>
    /// Start overwrites this for each listed type, so the 300 here stays only if bowserType matches
    /// none of the cases.
    /// </summary>
    float health = 300;
    TextManager tm;
    /// <summary>
    /// Start replaces this with the SphereColliders on this object, and CheckHealth disables all of
    /// them on death.
    /// </summary>
    public SphereCollider[] colliders;
    /// <summary>
    /// These are hidden on death instead of destroying the object, so Update keeps running until
    /// the reward spawns.
    /// </summary>
    public SkinnedMeshRenderer[] renderers;
    /// <summary>
    /// Set by CheckHealth on death; KILLED spawns the reward only once this is true.
    /// </summary>
    bool killed = false;
    bool itemSpawned = false;
    public GameObject healthBar;
    public Image healthBarImage;
    public Slider slider;
    public Gradient gradient;
    /// <summary>
    /// Makes the opening Talk call happen once, although TALK runs every frame until the dialogue
    /// ends.
    /// </summary>
    bool talkedBeginning = false;
    /// <summary>
    /// Seconds left in WAIT; player contact sets it to 2.
    /// </summary>
    float waitTimer;
    /// <summary>
    /// Seconds left to chase before attacking. It is set to 10 on entering FOLLOW from TALK or WAIT
    /// and again when an attack is chosen, so returning from an attack starts a full 10 seconds.
    /// </summary>
    float followTimer;
    /// <summary>
    /// The first frame of BREATHFIRE or SLASH sets this to start the attack, and the return to
    /// BowserIdle or player contact clears it.
    /// </summary>
    bool attacked = false;
    /// <summary>
    /// Lets FOLLOW resume the agent and fire the walk trigger only on its first frame; it is
    /// cleared when an attack is picked.
    /// </summary>
    bool walked = false;
    /// <summary>
    /// Enabled only during a slash; its position also anchors where the breath fire spawns.
    /// </summary>
    public GameObject slashHitbox;
    public GameObject firePrefab;

    private void Start()
    {
        // Overrides the inspector value so CheckHealth can disable every sphere collider on this
        // object.
        colliders = GetComponents<SphereCollider>();
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
        switch (bowserType)
        {
            case BowserType.DARKWORLD:
                health = 300;
                break;
            case BowserType.FIRESEA:
                health = 600;
                break;
            case BowserType.SKY:
                health = 1000;
                break;
        }
        // The slider range matches the chosen health, so normalizedValue in CheckHealth is the
        // fraction left; for example, 300 of 600 on FIRESEA gives 0.5.
        slider.maxValue = health;
        slider.value = health;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        switch (state)
        {
            // The intro starts only when the player stands on the ground, not while airborne.
            case BowserState.TALK:
                if (player.m_CharacterController.isGrounded == true && talkedBeginning == false)
                {
                    talkedBeginning = true;
                    if (bowserType == BowserType.DARKWORLD)
                    {
                        tm.Talk("Mario! How did you get past my Goombas?!;Someones getting demoted!;I'll cook you like scrambled eggs.;And I HATE scrambled eggs. Prepare to be fried!");
                    }
                    else if (bowserType == BowserType.FIRESEA)
                    {
                        tm.Talk("Well well well...;You've found me again in my fire sea!;Reincarnated by the infamous Magikoopa Kamek!;Prepare to get flattened like a pancake!;A bloody one!;Red everywhere!;But not because of the fire surrounding us.;I meant because of the blood.;I also didn't mean the suit either.;My head hurts from all this thinking.;Prepare to be painted in your own blood!");
                    }
                    else
                    {
                        tm.Talk("This is where you die scrawny, worthless plumber!;I will bury you and then dig you up again just to bury you again.;Because I'm going to enjoy burying you!");
                    }
                }
                if (tm.textActive == false && player.m_CharacterController.isGrounded == true)
                {
                    state = BowserState.FOLLOW;
                    followTimer = 10;
                }
                break;
            // FOLLOW re-targets the player every frame and counts down followTimer; at zero it
            // stops the agent and chooses an attack.
            case BowserState.FOLLOW:
                if (walked == false)
                {
                    agent.isStopped = false;
                    animator.SetTrigger("walk");
                    walked = true;
                }
                followTimer -= Time.deltaTime;
                agent.SetDestination(player.transform.position);
                if (followTimer <= 0)
                {
                    agent.isStopped = true;
                    // Random.value lies in [0, 1], so values below 0.5 choose fire breath and the
                    // rest choose the slash, roughly even odds.
                    if (Random.value < 0.5f)
                    {
                        state = BowserState.BREATHFIRE;
                    }
                    else
                    {
                        state = BowserState.SLASH;
                    }
                    // Clearing walked makes the next FOLLOW frame restart the agent and the walk
                    // animation.
                    walked = false;
                    followTimer = 10;
                }
                break;
            case BowserState.BREATHFIRE:
                if (attacked == false)
                {
                    animator.SetTrigger("breathfire");
                    attacked = true;
                    // The three fires spawn once on entry, 2 units above the hitbox at world x
                    // offsets of +2, 0 and -2, so the row does not turn with the boss's facing.
                    Instantiate(firePrefab, slashHitbox.transform.position + new Vector3(2, 2, 0), Quaternion.identity);
                    Instantiate(firePrefab, slashHitbox.transform.position + new Vector3(0, 2, 0), Quaternion.identity);
                    Instantiate(firePrefab, slashHitbox.transform.position + new Vector3(-2, 2, 0), Quaternion.identity);
                }
                else
                {
                    // Reaching BowserIdle marks the end of the attack animation; later frames only
                    // poll for it.
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("BowserIdle"))
                    {
                        attacked = false;
                        state = BowserState.FOLLOW;
                    }
                }
                break;
            case BowserState.SLASH:
                if (attacked == false)
                {
                    animator.SetTrigger("slash");
                    attacked = true;
                    // The hitbox stays active for the whole slash and is switched off on the
                    // return to idle or on player contact.
                    slashHitbox.SetActive(true);
                }
                else
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("BowserIdle"))
                    {
                        attacked = false;
                        state = BowserState.FOLLOW;
                        slashHitbox.SetActive(false);
                    }
                }
                break;
            // A pause after player contact; when it ends, FOLLOW starts again with a fresh 10
            // seconds.
            case BowserState.WAIT:
                waitTimer -= Time.deltaTime;
                if (waitTimer <= 0)
                {
                    followTimer = 10;
                    state = BowserState.FOLLOW;
                }
                break;
            case BowserState.KILLED:
                // The reward waits for the death dialogue started in CheckHealth to close.
                if (killed == true && itemSpawned == false && tm.textActive == false)
                {
                    if (bowserType == BowserType.DARKWORLD)
                    {
                        Instantiate(downstairsKeyPrefab, transform.position, Quaternion.identity);
                    }
                    else if (bowserType == BowserType.FIRESEA)
                    {
                        Instantiate(upstairsKeyPrefab, transform.position, Quaternion.identity);
                    }
                    else
                    {
                        // The star spawns 5 units up, and its two audio sources are looked up by
                        // the object names CreditsMusic and ThankYouSoMuch.
                        GameObject star = Instantiate(creditsStarPrefab, transform.position + new Vector3(0, 5, 0), Quaternion.identity);
                        star.GetComponent<CreditsPowerStar>().creditsMusic = GameObject.Find("CreditsMusic").GetComponent<AudioSource>();
                        star.GetComponent<CreditsPowerStar>().thankYouSoMuch = GameObject.Find("ThankYouSoMuch").GetComponent<AudioSource>();
                    }
                    // Destroy is deferred to the end of the frame, so the next line still runs.
                    Destroy(gameObject);
                    itemSpawned = true;
                }
                break;
        }
    }

    /// <summary>
    /// Any player contact costs 70 health, ends an attack in progress and pauses the boss for 2
    /// seconds in WAIT.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(player.UpdateHealth(-70));
            AudioManager.Instance.Play("MarioPain");
            state = BowserState.WAIT;
            waitTimer = 2;
            attacked = false;
            slashHitbox.SetActive(false);
        }
    }

    /// <summary>
    /// Damage depends on the equipped weapon: pistol 1, M16 2, sniper 5, shotgun 6, rocket 8. For
    /// example, 300 health takes 300 pistol hits or 38 rocket hits. A weapon with no case deals
    /// nothing but still refreshes the bar.
    /// </summary>
    private void HitByRay()
    {
        switch (GameData.inventory[GameData.currentWeaponIndex])
        {
            case Weapon.PISTOL:
                health -= 1;
                break;
            case Weapon.SHOTGUN:
                health -= 6;
                break;
            case Weapon.SNIPER:
                health -= 5;
                break;
            case Weapon.M16:
                health -= 2;
                break;
            case Weapon.ROCKETLAUNCHER:
                health -= 8;
                break;
        }
        CheckHealth();
    }

    /// <summary>
    /// Mines deal a flat 15, so 300 health takes 20 mines.
    /// </summary>
    private void HitByMine()
    {
        health -= 15;
        CheckHealth();
    }

    void CheckHealth()
    {
        slider.value = health;
        // The health bar is recoloured from the gradient at the fraction of health left on every
        // hit, before the death check.
        healthBarImage.color = gradient.Evaluate(slider.normalizedValue);
        if (health <= 0)
        {
            // Undoes the player's sniper scope: shows the sniper model, plays its return
            // animation, swaps back to the normal crosshair and resets the field of view to 60.
            foreach (SkinnedMeshRenderer renderer in player.sniperObject.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                renderer.enabled = true;
            }
            player.sniperObject.GetComponent<Animator>().SetTrigger("return");
            player.sniperCrosshair.SetActive(false);
            player.crosshair.SetActive(true);
            player.zoomedIn = false;
            player.m_Camera.fieldOfView = 60;
            // Passes a large positive amount, the opposite sign of the -70 used for contact
            // damage.
            StartCoroutine(player.UpdateHealth(1000000f));
            healthBar.SetActive(false);
            // Stops the scene's music source, found by object name.
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            if (bowserType == BowserType.DARKWORLD)
            {
                tm.Talk("You think you've destroyed me once and for all?!;You've only destroyed me once!;Not the for all part!;Once I am reincarnated, I will be back stronger than ever!");
            }
            else if (bowserType == BowserType.FIRESEA)
            {
                tm.Talk("No!;You've destroyed me in my fire sea!;Kamek still has enough power to reincarnate me.;This isn't over!");
            }
            else
            {
                tm.Talk("No, you've killed me once and for all!;You've taken back the power star and have defeated me!;Why am I monologuing for you?!;This won't be the last of me!;Just wait for the next FPS port!;Wait, what's an FPS port?!");
            }
            Instantiate(largeBloodPrefab, transform.position + new Vector3(0, 5, 0), Quaternion.identity);
            killed = true;
            foreach (SkinnedMeshRenderer renderer in renderers)
            {
                renderer.enabled = false;
            }
            // With its colliders disabled, the boss no longer receives trigger contacts while it
            // waits in KILLED.
            foreach (SphereCollider collider in colliders)
            {
                collider.enabled = false;
            }
            state = BowserState.KILLED;
        }
    }
}
