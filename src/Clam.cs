/*
 * Opens and closes a clam on a fixed 5-second cycle, activating the upper hurt box while open and
 * the lower one while closed.
 */
using UnityEngine;

public class Clam : MonoBehaviour
{
    public GameObject upperHurtBox;
    public GameObject lowerHurtBox;
    private Animator animator;

    private float timer = 5.0f;
    bool opened = false;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // timer starts at 5 with the clam closed, so the first opening comes 5 seconds after the
        // scene starts.
        timer -= Time.deltaTime;
        if (opened && timer <= 0)
        {
            opened = false;
            animator.SetTrigger("close");
            timer = 5.0f;
            lowerHurtBox.SetActive(true);
            upperHurtBox.SetActive(false);
        }
        else if (!opened && timer <= 0)
        {
            opened = true;
            animator.SetTrigger("open");
            timer = 5.0f;
            lowerHurtBox.SetActive(false);
            upperHurtBox.SetActive(true);
        }
    }
}
