using UnityEngine;

public class Klepto : MonoBehaviour
{
    public Transform starSpawnPos;
    public GameObject star;
    bool hit;

    /// <summary>
    /// Only a sniper hit releases the star: the displayed star is hidden and a spawned one appears
    /// at starSpawnPos.
    /// </summary>
    void HitByRay()
    {
        if (!hit)
        {
            if (GameData.inventory[GameData.currentWeaponIndex] == Weapon.SNIPER)
            {
                hit = true;
                star.SetActive(false);
                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(starSpawnPos.position, Quaternion.identity, 0);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
