/*
 * Opens a pair of gate grills the first time the player touches the switch. The touch fires the
 * Animator's pressed trigger once and sets opening. Update then turns each grill 90 degrees of
 * yaw, one each way, at 50 degrees per second.
 */
using UnityEngine;

public class OpenGateSwitch : MonoBehaviour
{
    public Transform leftGrill;
    public Transform rightGrill;
    public Vector3 leftGrillOpened;
    public Vector3 rightGrillOpened;
    private bool pressed = false, opening = false;


    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(!pressed)
            {
                pressed = true;
                GetComponent<Animator>().SetTrigger("pressed");
                opening = true;
            }
        }
    }

    private void Start()
    {
        // Computed from the grills' angles at Start, so values set in the Inspector are
        // overwritten.
        leftGrillOpened = leftGrill.eulerAngles + new Vector3(0,-90,0);
        rightGrillOpened = rightGrill.eulerAngles + new Vector3(0,90,0);
    }

    private void Update()
    {
        if(opening)
        {
            leftGrill.rotation = Quaternion.RotateTowards(leftGrill.rotation, Quaternion.Euler(leftGrillOpened), 50f*Time.deltaTime);
            rightGrill.rotation = Quaternion.RotateTowards(rightGrill.rotation, Quaternion.Euler(rightGrillOpened), 50f*Time.deltaTime);
        }
    }
}
