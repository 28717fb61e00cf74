/*
 * A collectible coin that bobs and spins in place and, on player contact, adds its value to
 * GameData, plays a sound and destroys itself. Gold adds 1, red 2 and blue 5 to both coins and
 * accumulatedCoins; each red coin also counts toward eight, and the eighth asks StarManager to
 * spawn a star at GameData.redCoinStarMarker on the stages listed. Separately, the pickup that
 * carries accumulatedCoins from below 100 to 100 or more spawns another star just above the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public CoinType coinType;

    public float MoveSpeed = 5.0f;
    public Transform coinTransform;
    private Vector3 pos;
    /// <summary>
    /// Fixed unit y vector for the bob offset.
    /// </summary>
    private Vector3 yAxis = new Vector3(0f, 1f, 0f);
    public float frequency = 20.0f;
    public float magnitude = 0.5f;
    public AudioManager audioManager;
    public GameObject starPrefab;

    void Start()
    {
        // This starting value is overwritten on the first Update, which recomputes pos every
        // frame.
        pos = coinTransform.localPosition;
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    void Update()
    {
        // pos is not accumulated: it is one frame's step along coinTransform.up, about 5 × 0.016 =
        // 0.08 units at 60 fps, so the coin stays near its parent's origin rather than drifting.
        pos = coinTransform.up * Time.deltaTime * MoveSpeed;
        // The sine term bobs it by up to ±0.5 with Time.time × 20 as the angle, a period of about
        // 0.31 seconds.
        coinTransform.localPosition = pos + yAxis * Mathf.Sin(Time.time * frequency) * magnitude;
        // Spins 75 degrees per second around its local z axis.
        coinTransform.Rotate(0, 0, 75 * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Taken before any value is added so the 100-coin check below can tell whether this
            // pickup crossed the line.
            int coinsBefore = GameData.accumulatedCoins;
            switch (coinType)
            {
                case CoinType.GOLD_COIN:
                    GameData.coins += 1;
                    GameData.accumulatedCoins += 1;
                    // Gold and blue coins play through the AudioManager found by name in Start;
                    // red coins use AudioManager.Instance.
                    audioManager.Play("CoinCollect");
                    break;
                case CoinType.RED_COIN:
                    GameData.coins += 2;
                    GameData.accumulatedCoins += 2;
                    GameData.redCoins++;
                    // The sound follows the red coin count; a ninth or later red coin plays
                    // nothing.
                    switch (GameData.redCoins)
                    {
                        case 1:
                            AudioManager.Instance.Play("RedCoin1");
                            break;
                        case 2:
                            AudioManager.Instance.Play("RedCoin2");
                            break;
                        case 3:
                            AudioManager.Instance.Play("RedCoin3");
                            break;
                        case 4:
                            AudioManager.Instance.Play("RedCoin4");
                            break;
                        case 5:
                            AudioManager.Instance.Play("RedCoin5");
                            break;
                        case 6:
                            AudioManager.Instance.Play("RedCoin6");
                            break;
                        case 7:
                            AudioManager.Instance.Play("RedCoin7");
                            break;
                        case 8:
                            AudioManager.Instance.Play("RedCoin8");
                            break;
                    }
                    if (GameData.redCoins == 8)
                    {
                        // Stage IDs not listed here, such as 10, get no red-coin star even at
                        // eight; the last argument differs per stage and is passed to
                        // StartSpawnStar as given.
                        switch (GameData.currentStageID)
                        {
                            case 7: //bob
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 4);
                                break;
                            case 8: //wf
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 3);
                                break;
                            case 9: //jrb main
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 3);
                                break;
                            case 11: //ccm top
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 3);
                                break;
                            case 15: //lll upstairs
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 3);
                                break;
                            case 16: //ssl outside
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 4);
                                break;
                            case 18: //ddd main
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 2);
                                break;
                            case 20: //ddd poles
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 1);
                                break;
                            case 21: //ddd tall pole
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 2);
                                break;
                            case 24: //wdw
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 4);
                                break;
                            case 27: //thi huge
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 4);
                                break;
                            case 28: //ttm top
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 2);
                                break;
                            case 30: //sl
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 4);
                                break;
                            case 32: //sinking cave
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 6);
                                break;
                            case 33: //thwomp
                                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(GameData.redCoinStarMarker, Quaternion.identity, 5);
                                break;
                        }
                    }
                    break;
                case CoinType.BLUE_COIN:
                    GameData.coins += 5;
                    GameData.accumulatedCoins += 5;
                    audioManager.Play("CoinCollect");
                    break;
            }
            // The coin that takes the total to 100 or past it spawns the 100-coin star, once.
            if (coinsBefore < 100 && GameData.accumulatedCoins >= 100)
            {
                // Spawned 3 units above the coin. Example: at 98, a blue coin brings the total to
                // 103 with coinsBefore 98, so the star spawns; the next coin starts at 103 and
                // does not.
                GameObject.Find("StarManager").GetComponent<StarManager>().StartSpawnStar(transform.position + new Vector3(0, 3, 0), Quaternion.identity, 6);
            }
            // Every coin type, including one that spawned a star, is removed after pickup.
            Destroy(this.gameObject);
        }
    }
}
