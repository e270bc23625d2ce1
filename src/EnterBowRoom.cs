using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the player into the bow room: it freezes the player, fades a screen in, moves the player
/// and camera, then fades out and walks the player in.
/// </summary>
public class EnterBowRoom : MonoBehaviour
{
    private GameObject obj; 
    private GameObject player; 
    private GameObject cam;
    private bool canFade;
    private Color originalColor;
    private Color alphaColor;
    private bool faded;
    private float timeToFade = 2f; // number of seconds to fade out the color

    public void Start()
    {
        obj = GameObject.Find("Transition Screen"); // get the game object we are going to fade in + out
        cam = GameObject.Find("Main Camera");
        player = GameObject.Find("Player");
        canFade = false; // start off with canFade false so we don't automatically fade once the game starts
        originalColor = obj.GetComponent<Renderer>().material.color; // save the original color at the start
        alphaColor = obj.GetComponent<Renderer>().material.color;
        alphaColor.a = 0f; // create a target color that's the same as the original color except with the alpha at 0, this means the object will fade out to nothing
    }

    public void Update()
    {
        if(canFade && !faded)
        {
            // Each frame covers timeToFade × deltaTime of the remaining gap, so the fade slows
            // near its target. At 60 fps that is about 3.3% a frame, and after the 2.25 s before
            // faded flips, about 1% of the gap is left.
            obj.GetComponent<Renderer>().material.color = Color.Lerp(obj.GetComponent<Renderer>().material.color, originalColor, timeToFade * Time.deltaTime) ; // fade using lerp
        }
        if (canFade && faded)
        {
            obj.GetComponent<Renderer>().material.color = Color.Lerp(obj.GetComponent<Renderer>().material.color, alphaColor, timeToFade * Time.deltaTime); // fade using lerp
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // With the player's collider off, this trigger cannot start the sequence again while
            // it runs.
            player.GetComponent<Collider>().enabled = false; // get rid of the trigger, freeze the player, and fade
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            canFade = true;
            StartCoroutine("Timer");
        }
    }
    private IEnumerator Timer()
    {
        // Timeline: the player is hidden at 0.2 s and moved at 2.25 s. From 4.0 s it walks down at
        // 4 units/s for 0.5 s, which is 2 units, and gets control back at 4.5 s.
        yield return new WaitForSecondsRealtime(0.2f);
        player.GetComponent<SpriteRenderer>().enabled = false; // turn off the player when they're fully faded
        yield return new WaitForSecondsRealtime(2.05f);
        faded = true;
        player.GetComponent<SpriteRenderer>().enabled = true; // turn the player back on and move them to the new room as well as the camera
        player.transform.position = new Vector3(19f, 54f, 0f);
        cam.transform.position = new Vector3(23.5f, 50.8f, cam.transform.position.z);
        // The pushable block is reset every time the room is entered.
        GameObject.Find("Tile_BOW_PUSHABLE_BLOCK").GetComponent<Pushed>().ResetBlock();
        yield return new WaitForSecondsRealtime(1.75f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, -4f); // pause so that the player can move down and get fully into the new room
        yield return new WaitForSecondsRealtime(0.5f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        // With canFade false the Lerp stops, so the screen keeps whatever colour it had reached.
        canFade = false;
        faded = false; // bring everything back to default
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        StopCoroutine("Timer");
    }
}
