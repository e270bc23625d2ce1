/*
 * Shifts the camera down one screen when the player enters this trigger, moving the player down
 * through the doorway at the same time. The trigger handler stores the target and raises move.
 * Update starts ShiftCameraDown once per frame while move is set, each call doing one lerp step.
 * ShiftPlayerDown ends everything after 0.88 s.
 */
using System.Collections;
using UnityEngine;

public class ZombieEnterDoorFromTop : MonoBehaviour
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
        // Re-armed every frame, so only the first trigger entry in a frame counts.
        isColliding = false;
        if (move == true)
        {
            StartCoroutine("ShiftCameraDown");
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (isColliding) return;
        isColliding = true;
        
        if (other.tag == "Player")
        {
            // The vertical screen step is 11 units, below the camera's position at entry.
            dest = new Vector3(cam.transform.position.x, cam.transform.position.y - 11, cam.transform.position.z);
            move = true;
            
            player.GetComponent<Collider>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            StartCoroutine("ShiftPlayerDown");
        }
    }
    
    IEnumerator ShiftCameraDown()
    {
        if (i < 1)
        {
            // The lerp fraction rises by deltaTime × 0.18 per step, giving a slow, easing approach
            // rather than a linear pan.
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }
    
    IEnumerator ShiftPlayerDown()
    {
        // While untagged with its collider off, the player drifts down at 4 units/s for 0.88 s,
        // about 3.5 units.
        player.tag = "Untagged";
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, -4);
        yield return new WaitForSecondsRealtime(0.88f);
        
        player.tag = "Player";
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        
        move = false;
        // Zeroed so the next crossing's pan starts fresh.
        i = 0;
        StopCoroutine("ShiftCameraDown");
        // This places the camera exactly 11 units below its start, however far the lerp got.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerDown");
    }
}
