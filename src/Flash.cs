/*
 * Makes a sprite blink and then removes it. Start saves the renderer's colour and starts OnOff.
 * OnOff alternates the material colour between clear and that saved colour at 0.05-second
 * real-time steps, then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flash : MonoBehaviour
{
    private Color originalColor;
    // Start is called before the first frame update
    void Start()
    {
        originalColor = GetComponent<SpriteRenderer>().color;
        StartCoroutine("OnOff");
    }

    IEnumerator OnOff()
    {
        // Three hidden phases and two restored ones take 0.25 s in total before the object is
        // destroyed.
        gameObject.GetComponent<SpriteRenderer>().material.color = Color.clear;
        yield return new WaitForSecondsRealtime(.05f);
        gameObject.GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        gameObject.GetComponent<SpriteRenderer>().material.color = Color.clear;
        yield return new WaitForSecondsRealtime(.05f);
        gameObject.GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        gameObject.GetComponent<SpriteRenderer>().material.color = Color.clear;
        yield return new WaitForSecondsRealtime(.05f);
        gameObject.GetComponent<SpriteRenderer>().material.color = originalColor;
        Destroy(gameObject);
    }
}
