/*
 * When the player enters while the king is IDLE, the boss fight begins: the level music pauses,
 * the boss intro plays, the intro dialogue opens and the king moves to TALKTOPLAYER.
 */
using UnityEngine;

public class WhompKingRadius : MonoBehaviour
{
    WhompKing whompKing;

    void Start()
    {
        // The king is looked up on a child object, so this trigger sits on its parent.
        whompKing = GetComponentInChildren<WhompKing>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Triggers once; once the king has left IDLE, re-entering does nothing.
        if (other.CompareTag("Player") && whompKing.state == WhompKingState.IDLE)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Pause();
            whompKing.bossMusicIntro.Play();
            whompKing.tm.Talk(
"I am the Whomp king!" +
"; I will crush you mercilessly!" +
";The only way you\'d be able to stop me is perhaps ground pounding my back 3 times." +
";But I won't let that happen." +
";My AI won\'t let you." +
";What\'s my AI?" + 
";Uhhh, prepare to be crushed!" +
";(Whether you prepare or not you will still be crushed.)");
            whompKing.state = WhompKingState.TALKTOPLAYER;
        }
    }
}
