using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Double door that slides apart when the player presses E inside the trigger and holds at least
/// numStars stars; otherwise it shows a text prompt.
/// </summary>
public class StarDoor : MonoBehaviour
{
    public int numStars;
    public Transform leftDoor;
    public Transform rightDoor;
    
    private Vector3 leftDoorPos;
    private Vector3 rightDoorPos;
    private Vector3 leftDoorOriginalPos;
    private Vector3 rightDoorOriginalPos;

    bool moving;
    bool opened;
    bool canOpen = false;
    float ePressTime = -1;

    float speed = 10f;

    // Start is called before the first frame update
    void Start()
    {
        leftDoorOriginalPos = leftDoor.localPosition;
        rightDoorOriginalPos = rightDoor.localPosition;
        leftDoorPos = leftDoor.localPosition + new Vector3(1.3f, 0, 0);
        // Each open target is an offset from that door's own start: the left door goes 1.3 right
        // of itself and the right door goes 1.3 left of itself.
        rightDoorPos = rightDoor.localPosition + new Vector3(-1.3f, 0, 0);
    }

    void OnTriggerStay(Collider other)
    {
        // True only in the first physics step after E went down.
        bool pressedE = Time.time > ePressTime && Time.time <= ePressTime + Time.fixedDeltaTime;
        if (!moving && other.CompareTag("Player") && pressedE && GameData.stars >= numStars)
        {
            moving = true;
            opened = !opened;
        }
        else if (GameData.stars < numStars && !moving && pressedE && other.CompareTag("Player"))
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().Talk("You need " + numStars + " stars to open this door.");
        }
    }

    private void Update()
    {
        // E is read here, where GetKeyDown is reliable, and OnTriggerStay acts on it in the next
        // physics step.
        if (Input.GetKeyDown(KeyCode.E))
        {
            ePressTime = Time.time;
        }
        if (moving)
        {
            // While the door is moving, E is read every frame with no trigger check, so a press
            // from anywhere reverses the direction partway through.
            if (Input.GetKeyDown(KeyCode.E))
            {
                opened = !opened;
            }

            if (opened)
            {
                leftDoor.localPosition = Vector3.Lerp(leftDoor.localPosition, leftDoorPos, speed * Time.deltaTime);
                rightDoor.localPosition = Vector3.Lerp(rightDoor.localPosition, rightDoorPos, speed * Time.deltaTime);

                // Lerp by a fraction of the remaining distance only approaches the target, so this
                // exact equality may be reached late or not at all; until it is, moving stays true
                // and E keeps reversing the door.
                if (leftDoor.localPosition == leftDoorPos && rightDoor.localPosition == rightDoorPos)
                {
                    moving = false;
                }
            }
            else
            {
                leftDoor.localPosition = Vector3.Lerp(leftDoor.localPosition, leftDoorOriginalPos, speed * Time.deltaTime);
                rightDoor.localPosition = Vector3.Lerp(rightDoor.localPosition, rightDoorOriginalPos, speed * Time.deltaTime);

                if (leftDoor.localPosition == leftDoorOriginalPos && rightDoor.localPosition == rightDoorOriginalPos)
                {
                    moving = false;
                }
            }
        }
    }
}
