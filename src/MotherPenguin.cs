/*
 * Runs an NPC quest. When an object named BabyPenguin enters the trigger, it plays a thank-you
 * dialogue and queues a star, which Update spawns once the dialogue closes. Separately, a player
 * inside the trigger who presses E gets one of two dialogues, depending on whether the return has
 * happened.
 */
using UnityEngine;

public class MotherPenguin : MonoBehaviour
{
    bool returned;
    bool spawnStar;

    public Transform starSpawnPos;

    void OnTriggerEnter(Collider other)
    {
        // The match is by object name, not tag. Setting returned stops a second entry from
        // replaying the dialogue or giving another star.
        if (other.name == "BabyPenguin" && !returned)
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk("Oh... you found my daughter.;Well I suppose you could have this star.;But please be on the lookout for that mint condition PSA10 holographic charizard.");
            returned = true;
            spawnStar = true;
        }

        if (other.CompareTag("Player"))
        {
            canTalk = true;
        }
    }

    /// <summary>
    /// canTalk tracks whether the player is inside the trigger, and it gates the E prompt in
    /// Update.
    /// </summary>
    bool canTalk;

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canTalk = false;
        }
    }

    void Update()
    {
        if (canTalk && Input.GetKeyDown(KeyCode.E))
        {
            if (returned)
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().Talk("My oh my, thank you for my daughter.;But please, let me know if you see the Charizard card.;it's bright red you can't miss it.");
            }
            else
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().Talk("My oh my, I've lost my prized possession!;I am ruined without her. Where did she go?;I will never be the same!;Wait. you've seen her? My prized possession?;Please bring me to her! I can't live without my mint PSA10 first gen holographic Charizard!;That card means everything to me!;Oh my daughter got lost around here somewhere too.;I'll worry about her after I find my prized possession.");
            }     
        }

        if (spawnStar)
        {
            // Waiting for textActive to go false holds the star until the thank-you dialogue is
            // dismissed. Clearing spawnStar afterwards makes it spawn only once.
            if (!GameObject.Find("TextManager").GetComponent<TextManager>().textActive)
            {
                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 1);
                spawnStar = false;
            }
        }
    }
}
