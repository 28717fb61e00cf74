using UnityEngine;

/// <summary>
/// The star the last Bowser leaves. GigaBowser hands it the scene's credits music and thank-you
/// voice, which play when the player touches it.
/// </summary>
public class CreditsPowerStar : MonoBehaviour
{
    public AudioSource creditsMusic;
    public AudioSource thankYouSoMuch;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            thankYouSoMuch.Play();
            creditsMusic.Play();
            Destroy(gameObject);
        }
    }
}
