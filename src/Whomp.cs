/*
 * A slab enemy that patrols between point1 and point2, turning in place to face the next point
 * before walking to it. In ATTACK it tips forward to attackRot, then rises back to recoverRot and
 * resumes the state saved before the attack. Touching the player during ATTACK crushes them. A
 * rocket-launcher hit drops five gold coins and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Whomp : MonoBehaviour
{
    public Transform point1;
    public Transform point2;
    public WhompState state;
    public Vector3 attackRot;
    public Vector3 recoverRot;
    float walkSpeed = 0.5f;
    float rotSpeed = 20;
    public WhompState prevState;
    public GameObject goldCoinPrefab;

    void HitByRay()
    {
        // Only a hit while the rocket launcher is the selected inventory weapon defeats the Whomp;
        // any other weapon's hit does nothing.
        if(GameData.inventory[GameData.currentWeaponIndex] == Weapon.ROCKETLAUNCHER)
        {
            Instantiate(goldCoinPrefab, transform.position, Quaternion.identity);
            Instantiate(goldCoinPrefab, transform.position, Quaternion.identity);
            Instantiate(goldCoinPrefab, transform.position, Quaternion.identity);
            Instantiate(goldCoinPrefab, transform.position, Quaternion.identity);
            Instantiate(goldCoinPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Contact counts only during the ATTACK tilt, not while walking or recovering.
        if(other.CompareTag("Player") && state == WhompState.ATTACK)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
            other.GetComponent<TestFPS>().lockControls = true;
            other.GetComponent<TestFPS>().crushedPanel.SetActive(true);
            StartCoroutine(WaitToKillPlayer());
        }
    }

    IEnumerator WaitToKillPlayer()
    {
        yield return new WaitForSeconds(3f);
        StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().UpdateHealth(-1000));
    }

    void Update()
    {
        switch (state)
        {
            case WhompState.POINT2:
                transform.position = Vector3.MoveTowards(transform.position, point2.position, walkSpeed * Time.deltaTime);
                if (transform.position == point2.position)
                {
                    state = WhompState.ROTATEPOINT1;
                }
                break;
            case WhompState.ROTATEPOINT1:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(point1.position - transform.position), rotSpeed * Time.deltaTime);
                // RotateTowards lands exactly on the target once within one step, so equality is
                // reached; the target is recomputed each frame from the current position.
                if(transform.rotation == Quaternion.LookRotation(point1.position - transform.position))
                {
                    state = WhompState.POINT1;
                }
                break;
            case WhompState.POINT1:
                transform.position = Vector3.MoveTowards(transform.position, point1.position, walkSpeed * Time.deltaTime);
                if (transform.position == point1.position)
                {
                    state = WhompState.ROTATEPOINT2;
                }
                break;
            case WhompState.ROTATEPOINT2:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(point2.position - transform.position), rotSpeed * Time.deltaTime);
                if (transform.rotation == Quaternion.LookRotation(point2.position - transform.position))
                {
                    state = WhompState.POINT2;
                }
                break;
            case WhompState.ATTACK:
                // WhompAttackCheck sets attackRot and recoverRot; at 150 degrees per second, a 90
                // degree tip takes about 0.6 seconds.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(attackRot), 150f * Time.deltaTime);
                if(transform.rotation == Quaternion.Euler(attackRot))
                {
                    GetComponent<Animator>().SetTrigger("recover");
                    state = WhompState.RECOVER;
                }
                break;
            case WhompState.RECOVER:
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(recoverRot), 150f * Time.deltaTime);
                if (transform.rotation == Quaternion.Euler(recoverRot))
                {
                    GetComponent<Animator>().SetTrigger("walk");
                    // Returns to the patrol state saved before the attack, so a Whomp interrupted
                    // while walking toward point2 continues toward point2.
                    state = prevState;
                }
                break;
            default:
                break;
        }
    }
}
