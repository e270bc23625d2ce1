/*
 * Scrolls to the room on the left when the Player enters this trigger. OnTriggerEnter sets dest 16
 * units left of the camera, raises move and disables the player's collider and ArrowKeyMovement.
 * Update restarts ShiftCameraL each frame for one Lerp step. ShiftPlayerL moves the player left,
 * waits, hands control back, resets move and i, and places the camera exactly on dest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnterDoorFromRight : MonoBehaviour
{
    GameObject cam, player;
    Vector3 dest;
    bool move;
    float i = 0;
    float rate = .045f;
    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.Find("Main Camera");
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            StartCoroutine("ShiftCameraL");
        }
    }

        void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Example: a camera at x=24 gives a dest of x=8.
            dest = new Vector3(cam.transform.position.x - 16, cam.transform.position.y, cam.transform.position.z);
            move = true;
            player.GetComponent<Collider>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            StartCoroutine("ShiftPlayerL");
        }
    }

    IEnumerator ShiftCameraL()
    {
        if (i < 1)
        {
            i += Time.deltaTime * rate;
            // With rate 0.045, i gains about 0.00075 per frame at 60 fps, so over the 2.66-second
            // sequence it reaches only about 0.12.
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }

    

    IEnumerator ShiftPlayerL()
    {
        player.GetComponent<Rigidbody>().velocity = new Vector2(-4, 0);
        yield return new WaitForSecondsRealtime(.66f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        yield return new WaitForSecondsRealtime(2);
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        move = false;
        i = 0;
        StopCoroutine("ShiftCameraL");
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerL");
    }
}
