/*
 * A boss run by a state machine in Update. After its intro dialogue closes, it plays the boss
 * music and chases the player with its NavMeshAgent. An attack check tips it forward; it lies
 * still 4 seconds, then rises and resumes the chase. Contact during ATTACK kills the player after
 * 3 seconds. Once the defeat dialogue closes, it leaves a dust poof, spawns a star and resumes the
 * level music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class WhompKing : MonoBehaviour
{
    public WhompKingState state;
    public NavMeshAgent agent;
    public TextManager tm;
    TestFPS player;
    public Vector3 attackRot;
    public Vector3 recoverRot;
    public AudioSource bossMusicIntro;
    public AudioSource bossMusic;
    float waitTimer;
    float targetX;
    public GameObject dustPoof;
    public float health = 3;
    public Transform starSpawnPos;

    void Start()
    {
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && state == WhompKingState.ATTACK)
        {
            bossMusic.Stop();
            player.lockControls = true;
            player.crushedPanel.SetActive(true);
            StartCoroutine(WaitToKillPlayer());
        }
    }

    IEnumerator WaitToKillPlayer()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(player.UpdateHealth(-1000));
    }

    void Update()
    {
        Debug.Log(state);
        switch (state)
        {
            case WhompKingState.TALKTOPLAYER:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), 100 * Time.deltaTime);
                // While tm.textActive stays true, the boss keeps turning to face the player.
                if(!tm.textActive)
                {
                    bossMusicIntro.Stop();
                    bossMusic.Play();
                    state = WhompKingState.GOTOPLAYER;
                }
                break;
            case WhompKingState.GOTOPLAYER:
                agent.SetDestination(player.transform.position);
                break;
            case WhompKingState.ATTACK:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(attackRot), 150f * Time.deltaTime);
                // Compares only the absolute quaternion x, rounded to two places, so the tilt
                // counts as done when close; 0.7062 and 0.7071 both round to 0.71.
                if(System.Math.Round(Mathf.Abs(transform.rotation.x), 2) == System.Math.Round(Mathf.Abs(Quaternion.Euler(attackRot).x), 2))
                {
                    waitTimer = 0;
                    state = WhompKingState.WAIT;
                }
                break;
            case WhompKingState.WAIT:
                waitTimer += Time.deltaTime;
                // This 4 second WAIT window is when WhompKingGroundPoundCheck accepts a ground
                // pound.
                if(waitTimer >= 4)
                {
                    state = WhompKingState.RECOVER;
                }
                break;
            case WhompKingState.RECOVER:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(recoverRot), 150f * Time.deltaTime);
                if(System.Math.Round(Mathf.Abs(transform.rotation.x), 2) == System.Math.Round(Mathf.Abs(Quaternion.Euler(recoverRot).x), 2))
                {
                    // The agent comes back on here because the attack check stops and disables it
                    // before the tip.
                    agent.enabled = true;
                    agent.isStopped = false;
                    GetComponent<Animator>().SetTrigger("walk");
                    state = WhompKingState.GOTOPLAYER;
                }
                break;
            case WhompKingState.DEFEATED:
                if(!tm.textActive)
                {
                    Instantiate(dustPoof, transform.position, Quaternion.identity);
                    // Destroy takes effect at the end of the frame, so the lines below still run
                    // in this Update.
                    Destroy(gameObject);
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 0);
                    bossMusic.Stop();
                    GameObject.Find("Music").GetComponent<AudioSource>().UnPause();
                }
                break;
            default:
                break;
        }
    }
}
