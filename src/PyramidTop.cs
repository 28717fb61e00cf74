using UnityEngine;

public class PyramidTop : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every instance; each Start resets it to 0.
    /// </summary>
    public static int secrets;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        secrets = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The count must be exactly 4, so any count above 4 stops the animation.
        if (secrets == 4)
        {
            timer += Time.deltaTime;
            transform.Rotate(transform.up, 100 * Time.deltaTime);
            transform.position += new Vector3(0, 3 * Time.deltaTime, 0);

            // At 3 units per second for 8 seconds, the object rises about 24 units before it is
            // destroyed.
            if (timer >= 8)
            {
                Destroy(gameObject);
            }
        }
    }
}
