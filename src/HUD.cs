/*
 * Copies the coin and star counts from GameData into the two text fields every frame.
 */
using UnityEngine;
using TMPro;

public class HUD : MonoBehaviour
{
    public TextMeshProUGUI coins;
    public TextMeshProUGUI stars;

    void Start()
    {
        
    }

    void Update()
    {
        coins.text = GameData.coins.ToString();
        stars.text = GameData.stars.ToString();
    }
}
