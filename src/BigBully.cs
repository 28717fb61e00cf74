/*
 * When hit, the bully switches from navmesh control to physics and is shoved directly away from
 * the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigBully : MonoBehaviour
{
    public GameObject dustPrefab;

    void HitByRay()
    {
        StartCoroutine(KnockBack());
    }
    IEnumerator KnockBack()
    {
        // The agent is turned off and the body made non-kinematic. Otherwise the agent would keep
        // placing the body, and a kinematic body ignores forces.
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = false;

        //fall backwards from player
        Quaternion rot = Quaternion.LookRotation(transform.position - GameObject.FindGameObjectWithTag("Player").transform.position);
        rot = rot.normalized;

        float x = rot.eulerAngles.x;

        rot = Quaternion.LookRotation(transform.position - GameObject.FindGameObjectWithTag("Player").transform.position);
        rot = rot.normalized;

        // The direction is the look rotation away from the player, with its pitch and yaw kept and
        // roll dropped. VelocityChange adds 10 units per second along it, whatever the mass.
        GetComponent<Rigidbody>().AddForce(Quaternion.Euler(x, rot.eulerAngles.y, 0) * Vector3.forward * 10, ForceMode.VelocityChange);

        yield return new WaitForSeconds(2);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
