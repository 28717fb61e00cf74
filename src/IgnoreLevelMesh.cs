/*
 * On start, turns off collisions between this object's collider and the mesh collider of the
 * object tagged LevelMesh.
 */
using UnityEngine;

public class IgnoreLevelMesh : MonoBehaviour
{
    void Start()
    {
        Physics.IgnoreCollision(GameObject.FindGameObjectWithTag("LevelMesh").GetComponent<MeshCollider>(), gameObject.GetComponent<Collider>());
    }

    void Update()
    {
        
    }
}
