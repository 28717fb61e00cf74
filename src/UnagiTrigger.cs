/*
 * When the player enters this trigger, it wakes the Unagi found on a parent object by setting
 * SWIMTOPATH and firing its swim animation.
 */
using UnityEngine;

public class UnagiTrigger : MonoBehaviour
{
    public Unagi unagi;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            unagi.state = UnagiState.SWIMTOPATH;
            unagi.GetComponent<Animator>().SetTrigger("swim");
        }
    }

    void Start()
    {
        unagi = GetComponentInParent<Unagi>();
    }

    void Update()
    {
        
    }
}
