/*
 * Pans the camera up one screen when the player enters this trigger, while carrying the player
 * through the doorway. OnTriggerEnter fixes the destination and sets move. Each Update while move
 * is set starts ShiftCameraUp for one lerp step. ShiftPlayerUp ends the transition after 0.88 s by
 * restoring the player and snapping the camera to the destination.
 */
using System.Collections;
using UnityEngine;

public class ZombieEnterDoorFromBottom : MonoBehaviour
{
    private GameObject cam;
    private GameObject player;
    private Vector3 dest;
    private bool move;
    private float i;
    
    float rate = 0.18f;
    
    private bool isColliding;
    
    void Start()
    {
        cam = GameObject.Find("Main Camera");
        player = GameObject.Find("Player");
    }
    
    void Update()
    {
        // Cleared every frame, so OnTriggerEnter acts on at most one entry per frame.
        isColliding = false;
        
        if (move == true)
        {
            StartCoroutine("ShiftCameraUp");
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (isColliding) return;
        isColliding = true;
        
        if (other.tag == "Player")
        {
            // The target is fixed at trigger time, 11 units above wherever the camera is then.
            dest = new Vector3(cam.transform.position.x, cam.transform.position.y + 11, cam.transform.position.z);
            move = true;
            
            player.GetComponent<Collider>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            
            StartCoroutine("ShiftPlayerUp");
        }
    }
    
    IEnumerator ShiftCameraUp()
    {
        if (i < 1)
        {
            // At 60 fps, i grows by about 0.003 a frame, so each step moves the camera a small but
            // growing fraction of the remaining gap.
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }
    
    IEnumerator ShiftPlayerUp()
    {
        // The player is untagged during transit, so Player tag checks, this trigger's included,
        // skip it. At 4 units/s for 0.88 s, it moves about 3.5 units up.
        player.tag = "Untagged";
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 4);
        yield return new WaitForSecondsRealtime(0.88f);
        
        player.tag = "Player";
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        
        move = false;
        // Reset so the next transition's lerp starts from zero.
        i = 0;
        StopCoroutine("ShiftCameraUp");
        // The snap lands the camera exactly on dest, whatever the lerp reached.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerUp");
    }
}
