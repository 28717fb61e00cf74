/*
 * Moves its object through the nodes in order at moveSpeed, after first waiting out delay seconds.
 * Within minDistance of the target node it moves on to the next index. Past the last node it wraps
 * to 0 when loop is set, and otherwise sets finished and stops. With rotation on, it slerps to
 * face along the segment being travelled, optionally keeping only the yaw.
 */
using UnityEngine;

public class PathController : MonoBehaviour
{
    public float delay = 0, moveSpeed, rotationSpeed;
    public bool loop, rotation, yRotationOnly, finished = false;
    public Transform[] nodes;
    private int targetNodeIndex, lastNodeIndex;
    private float minDistance = 0.1f;

    private void Start()
    {
        targetNodeIndex = 0;
        // nodes needs at least one entry. With an empty array this becomes -1, and the first
        // indexing throws.
        lastNodeIndex = nodes.Length - 1;
    }

    void Update()
    {
        if(delay>0)
        {
            // delay is used up in place, so the public field ends at zero or below, and movement
            // starts on a later frame.
            delay -= Time.deltaTime;
            return;
        }

        if(!finished)
        {
            if(rotation)
            {
                //look at next target
                Quaternion targetRot;
                if(targetNodeIndex == 0) //face along the segment from the last node when going to the first node
                {
                    // With four nodes, heading back to node 0 after a loop faces along the segment
                    // from node 3 to node 0.
                    targetRot = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(nodes[targetNodeIndex].position - nodes[lastNodeIndex].position), rotationSpeed * Time.deltaTime);
                }
                else //otherwise, face along the segment from the previous node
                {
                    targetRot = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(nodes[targetNodeIndex].position - nodes[targetNodeIndex-1].position), rotationSpeed * Time.deltaTime);
                }

                //only rotate y axis
                if(yRotationOnly)
                    transform.rotation = Quaternion.Euler(transform.eulerAngles.x, targetRot.eulerAngles.y, transform.eulerAngles.z);
                else
                    transform.rotation = targetRot;
            }

            // The check comes before the move, so on the frame a node is reached the object
            // already moves toward the next one.
            if(Vector3.Distance(transform.position,nodes[targetNodeIndex].position) <= minDistance)
            {
                //change target node
                targetNodeIndex++;

                if(targetNodeIndex > lastNodeIndex)
                {
                    if(loop)
                    {
                        targetNodeIndex = 0;
                    }
                    else
                    {
                        finished = true;
                        return;
                    }
                }
            }

            // MoveTowards stops at the target, so a large moveSpeed cannot overshoot a node.
            transform.position = Vector3.MoveTowards(transform.position,nodes[targetNodeIndex].position, moveSpeed * Time.deltaTime);
        }
    }
}
