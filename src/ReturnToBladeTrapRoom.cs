/*
 * Teleports the player when they touch this trigger, and hides the jump behind a full-screen fade.
 * Start shows the "Transition Screen" mesh but makes it fully transparent. OnTriggerEnter freezes
 * the player and starts Timer. While canFade is set, Update lerps the screen toward opaque, and it
 * lerps back toward transparent once Timer sets faded. Timer moves the player and camera to fixed
 * coordinates while the screen is dark, then gives back control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToBladeTrapRoom : MonoBehaviour
{
    /// <summary>
    /// This is the Lerp fraction per second, so the fade slows as it nears its target and never
    /// lands exactly. At 60 fps each frame closes about 2/60, or roughly 3%, of the remaining gap.
    /// </summary>
    private float timeToFade = 2.0f; // 0.5 == longer, slower transition, 2 == quicker transition

    private GameObject obj;
    private GameObject player;
    private GameObject cam;

    private bool canFade;
    private Color originalColor;
    private Color alphaColor;
    private bool faded;
    private Renderer rend;

    // Start is called before the first frame update
    public void Start()
    {
        obj = GameObject.Find("Transition Screen");
        obj.GetComponent<MeshRenderer>().enabled = true;
        cam = GameObject.Find("Main Camera");
        player = GameObject.Find("Player");
        rend = obj.GetComponent<Renderer>();
        rend.sortingOrder = 2;
        canFade = false;

        // originalColor keeps the material's own opacity as the fade-in target, and alphaColor is
        // the same colour at alpha 0 as the fade-out target.
        originalColor = obj.GetComponent<MeshRenderer>().material.color;
        alphaColor = obj.GetComponent<MeshRenderer>().material.color;
        alphaColor.a = 0; //alpha of 0 is transparent 

        obj.GetComponent<MeshRenderer>().material.color = alphaColor;
    }

    // Update is called once per frame
    public void Update()
    {
        // canFade gates both branches, and faded only picks the direction, so clearing canFade
        // freezes the colour wherever it stands.
        if (canFade == true && faded == false )
        {
            obj.GetComponent<MeshRenderer>().material.color = Color.Lerp(obj.GetComponent<MeshRenderer>().material.color, originalColor, timeToFade * Time.deltaTime);          
        }

        if (canFade == true && faded == true)
        {
            obj.GetComponent<MeshRenderer>().material.color = Color.Lerp(obj.GetComponent<MeshRenderer>().material.color, alphaColor, timeToFade * Time.deltaTime);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // With the collider and movement turned off, the player can't set off the trigger
            // again or steer during the transition.
            player.GetComponent<Collider>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0f, 0f);
            canFade = true;
            StartCoroutine("Timer");
        }
    }

    IEnumerator Timer()
    {
        // This pushes the player up at 4 units/s for 0.2 s, which is about 0.8 units, before
        // stopping them. The realtime waits ignore Time.timeScale.
        player.GetComponent<Rigidbody>().velocity = new Vector2(0f, 4f);

        yield return new WaitForSecondsRealtime(0.2f);

        player.GetComponent<Rigidbody>().velocity = new Vector2(0f, 0f);

        yield return new WaitForSecondsRealtime(2.05f);

        // After about 2.25 s of fading in, flipping faded turns Update's lerp back toward
        // transparent, and the move happens behind the dark screen.
        faded = true;
        player.transform.position = new Vector3(22f, 58f, 0f);
        cam.transform.position = new Vector3(23.5f, 61.8f, cam.transform.position.z);

        yield return new WaitForSecondsRealtime(2.25f);
        canFade = faded = false;
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;

        StopCoroutine("Timer");
    }
}
