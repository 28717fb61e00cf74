/*
 * Every spawnInverval seconds, spawns objectPrefab at the first transform, facing the second. It
 * then attaches a PathController that copies this spawner's nodes and movement settings, plus a
 * RollingChomp component. transforms needs at least two entries.
 */
using UnityEngine;

public class PathSpawner : MonoBehaviour
{
    public GameObject objectPrefab;
    public float spawnInverval;
    float accumulated;
    public Transform[] transforms;
    public bool loop, rotation, yRotationOnly;
    public float moveSpeed, rotationSpeed;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        accumulated += Time.deltaTime;
        if(accumulated >= spawnInverval)
        {
            // The timer resets to zero, so leftover time is dropped. For example, at 1.9 s plus a
            // 0.3 s frame, the spawn happens at 2.2 s and the next one 2 s after that.
            accumulated = 0;
            Quaternion q = Quaternion.LookRotation(transforms[1].position-transforms[0].position);
            if(yRotationOnly)
                q = new Quaternion(0,q.y,0,q.w);
            GameObject spawned = Instantiate(objectPrefab, transforms[0].position, q);
            PathController control = spawned.AddComponent<PathController>();
            // The new array holds the same Transform references, so moving a node later changes
            // the path of objects already spawned.
            control.nodes = new Transform[transforms.Length];
            for(int i = 0; i < transforms.Length; i++)
            {
                control.nodes[i] = transforms[i];
            }
            control.loop = loop;
            control.rotation = rotation;
            control.yRotationOnly = yRotationOnly;
            control.moveSpeed = moveSpeed;
            control.rotationSpeed = rotationSpeed;
            spawned.AddComponent<RollingChomp>();
        }
    }
}
