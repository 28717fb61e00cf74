/*
 * When the player enters its trigger, the mine takes 40 health, plays an explosion, spawns dust
 * and destroys itself.
 */
using UnityEngine;

public class RockMine : MonoBehaviour
{
    
    public GameObject dustPrefab;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            TestFPS player = other.GetComponent<TestFPS>();
            // Started on the player, so the coroutine outlives this mine, which is destroyed
            // below.
            player.StartCoroutine(player.UpdateHealth(-40));
            
            AudioManager.Instance.Play("Explosion");
            
            Instantiate(dustPrefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
            
        }
    }
}
