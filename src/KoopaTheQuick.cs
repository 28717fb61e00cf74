/*
 * Runs a race NPC as a state machine. The player presses E inside its trigger, which starts a
 * conversation through the shared TextManager, and once that text closes the NavMeshAgent runs to
 * runPosition. A separate flag trigger sets raceFinished when this NPC reaches it first. After
 * that, talking again queues the star handover, which Update carries out only after the dialogue
 * is dismissed. The thi flag picks between two sets of dialogue at each step. state starts at the
 * enum's zero value, and the opening dialogue fires only while state equals IDLE.
 */
using UnityEngine;
using UnityEngine.AI;

public class KoopaTheQuick : MonoBehaviour
{
    public Transform runPosition;
    KoopaTheQuickState state;
    NavMeshAgent agent;
    TextManager tm;
    Animator animator;

    public bool raceFinished;
    public bool starGiven;

    public Transform starSpawnPos;

    public bool thi;
    /// <summary>
    /// Starting at -1 keeps the press window below zero with a usual fixed step, so no press is
    /// seen before E is first pressed, because Time.time is never negative.
    /// </summary>
    float ePressTime = -1;

    void OnTriggerStay(Collider other)
    {
        // True only in the first physics step after E went down.
        bool pressedE = Time.time > ePressTime && Time.time <= ePressTime + Time.fixedDeltaTime;
        // Both the Player tag and the one-step press window must hold, so the player has to be
        // inside the trigger during the physics step that follows the key press.
        if (other.CompareTag("Player") && pressedE)
        {
            // Requiring IDLE means pressing E again while talking or running does not restart the
            // conversation or the race.
            if (!raceFinished && state == KoopaTheQuickState.IDLE)
            {
                if (thi)
                {
                    tm.Talk("Hey man!;" +
                        "Oh wait, the red plumber.;" +
                        "The man who completely and utterly 360'd me last time.;" +
                        "I've been working on my horizontal.;" +
                        "It's like vertical leap but for my horizontal scope.;" +
                        "What do you say to another race?;" +
                        "I'm still banned from MKO and I don't have anything to do.;" +
                        "Oh it's on!;" +
                        "And you want a barter for this here star?;" +
                        "Well I know you didn't really say that, or anything really since we started talking.;" +
                        "But I'll wager it to motivate myself.;" +
                        "3...;" +
                        "2...;" +
                        "GO!");
                }
                else
                {
                    tm.Talk("What's up dude?;" +
                        "What? You don't know my tag? Probably.;" +
                        "I got banned off Mushroom Kingdom Online for \"being toxic\";" +
                        "I was the best quick scoper ever!;" +
                        "If someone got in my way I'd read their full name and address out loud.;" +
                        "Yep. Get's em every time.;" +
                        "If you're KD ratio is that low you should shove your foot up your-;" +
                        "Wait, you think you can beat me? HA.;" +
                        "First to the top of that mountain wins!;" +
                        "See you up there, loser!");
                }
                // From TALK, Update waits for the dialogue to close before it starts the run.
                state = KoopaTheQuickState.TALK;
            }
            else if (raceFinished && !starGiven)
            {
                if (thi)
                {
                    tm.Talk("*HUFF* *HUFF*;" +
                        "NOT AGAIN!;" +
                        "*HUFF* Listen man;" +
                        "Just take the star.;" +
                        "I don't want all these materialistic things...;" +
                        "I just want someone to love me and hold me.");
                }
                else
                {
                    tm.Talk("*HUFF* *HUFF*I'm so tired.; I don't get out enough.;" +
                        "Listen man, I can't finish. *HUFF*;" +
                        "My KD is still better than yours, your mom's a-;" +
                        "*HUFF*Here, take this star. I'm gonna go to Pokey's Panzerotti's;" +
                        "I need grease, and sugar.");
                }
                // GIVESTAR hands the star spawn to Update. Until Update sets starGiven, each new E
                // press in this window replays this text and sets GIVESTAR again.
                state = KoopaTheQuickState.GIVESTAR;
            }
            else if (raceFinished && starGiven)
            {
                // This branch leaves state unchanged, so it only repeats a closing line after the
                // star is given.
                if (thi)
                {
                    tm.Talk("No wonder girls turn the other way when they see me. :(");
                }
                else
                {
                    tm.Talk("Still can't believe it.");
                }
                
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // All three references are cached once. The TextManager is looked up by object name, so an
        // object with that name must exist when the scene starts.
        tm = GameObject.Find("TextManager").GetComponent<TextManager>();
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // E is read here, where GetKeyDown is reliable, and OnTriggerStay acts on it in the next
        // physics step.
        if (Input.GetKeyDown(KeyCode.E))
        {
            // The press time lets OnTriggerStay find the first physics step after the press.
            ePressTime = Time.time;
        }
        switch (state)
        {
            case KoopaTheQuickState.TALK:
                // textActive going false means the player has dismissed the dialogue, so the run
                // starts only after the talk ends.
                if (!tm.textActive)
                {
                    animator.SetTrigger("run");
                    // The agent only heads to runPosition. The race is decided by
                    // KoopaTheQuickFlag, not by the NPC arriving here.
                    agent.SetDestination(runPosition.position);
                    state = KoopaTheQuickState.RUN;
                }
                break;
            case KoopaTheQuickState.RUN:
                // state stays at RUN here, so the idle trigger is set again every frame until a
                // talk moves state to GIVESTAR.
                if (raceFinished)
                {
                    animator.SetTrigger("idle");
                }
                break;
            case KoopaTheQuickState.GIVESTAR:
                if (!tm.textActive)
                {
                    // The star appears at starSpawnPos. Setting starGiven routes later talks to
                    // the closing line.
                    GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 1);
                    starGiven = true;
                    state = KoopaTheQuickState.FINISHED;
                }
                break;
            // FINISHED needs no per-frame work, because the closing dialogue is handled in
            // OnTriggerStay.
            case KoopaTheQuickState.FINISHED:
                break;
        }
    }
}
