/*
 * Scrolls the camera one screen to the right when the player enters this trigger from the left,
 * and walks the player through the doorway meanwhile. OnTriggerEnter sets the target and the move
 * flag. Update then starts ShiftCameraR each frame for one lerp step, until ShiftPlayerR finishes
 * after 0.88 s, hands control back and places the camera exactly.
 */
using System.Collections;
using UnityEngine;

public class ZombieEnterDoorFromLeft : MonoBehaviour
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
        // Reset each frame, so at most one trigger entry per frame is processed.
        isColliding = false;
        if (move == true)
        {
            StartCoroutine("ShiftCameraR");
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (isColliding) return;
        isColliding = true;
        
        if (other.tag == "Player")
        {
            // One screen here is 16 units wide, measured from the camera's position at the moment
            // of entry.
            dest = new Vector3(cam.transform.position.x + 16, cam.transform.position.y, cam.transform.position.z);
            move = true;
            
            player.GetComponent<Collider>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            
            StartCoroutine("ShiftPlayerR");
        }
    }
    
    IEnumerator ShiftCameraR()
    {
        if (i < 1)
        {
            // The step fraction grows slowly at rate 0.18 per second, so the pan eases toward dest
            // instead of arriving there.
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }
    
    IEnumerator ShiftPlayerR()
    {
        // The player is untagged and collider-less while moving 4 units/s right for 0.88 s, about
        // 3.5 units, so nothing reacts to it as the player.
        player.tag = "Untagged";
        player.GetComponent<Rigidbody>().velocity = new Vector2(4, 0);
        yield return new WaitForSecondsRealtime(0.88f);
        
        player.tag = "Player";
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        
        move = false;
        // Clearing i lets a later door crossing lerp from the start again.
        i = 0;
        StopCoroutine("ShiftCameraR");
        // The camera ends exactly 16 units right of where it began.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerR");
    }
}
