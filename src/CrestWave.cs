using UnityEngine;

/// <summary>
/// Makes the sprite blink by swapping between its starting colour and fully clear every 0.1
/// seconds, so it blinks about five times a second.
/// </summary>
public class CrestWave : MonoBehaviour
{
    private Color originalColor;
    private float nextStep;
    private float stepTime = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        originalColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        // nextStep starts at 0, so the first frame toggles at once.
        if (Time.time > nextStep)
        {
            nextStep = Time.time + stepTime;
            if (GetComponent<SpriteRenderer>().color == originalColor)
            {
                GetComponent<SpriteRenderer>().color = Color.clear;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = originalColor;
            }
        }
    }
}
