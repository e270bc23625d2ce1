/*
 * Moves the view one screen to the left when the player enters this trigger, guiding the player
 * leftward through the door. Entering the trigger records the camera target and sets move. While
 * move holds, each Update launches ShiftCameraL for a single lerp step. ShiftPlayerL, after 0.88
 * s, restores player control, clears the state and snaps the camera onto the target.
 */
using System.Collections;
using UnityEngine;

public class ZombieEnterDoorFromRight : MonoBehaviour
{
    private GameObject cam;
    private GameObject player;
    private GameObject doorTile;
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
        // Clearing this every frame limits handling to one trigger entry per frame.
        isColliding = false;
        
        if (move == true)
        {
            StartCoroutine("ShiftCameraL");
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (isColliding) return;
        isColliding = true;
        
        if (other.tag == "Player")
        {
            // The target is 16 units left of the camera's position at entry time, one screen
            // width.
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
            // i accumulates deltaTime × 0.18, so the per-step fraction of the remaining distance
            // starts near zero and rises.
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }
    
    IEnumerator ShiftPlayerL()
    {
        player.tag = "Untagged";
        // The player moves left at 4 units/s for 0.88 s, roughly 3.5 units, while untagged and
        // without a collider.
        player.GetComponent<Rigidbody>().velocity = new Vector2(-4, 0);
        yield return new WaitForSecondsRealtime(0.88f);
        
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.tag = "Player";
        
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        
        move = false;
        // Reset so the next transition's lerp fraction begins at zero.
        i = 0;
        StopCoroutine("ShiftCameraL");
        // Snapping here fixes the camera exactly on the target at the end of the walk.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerL");
    }
}
