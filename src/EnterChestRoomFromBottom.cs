/*
 * When the Player enters this trigger, its collider and ArrowKeyMovement are switched off and it
 * is pushed up for 0.82 real seconds while the camera eases 11 units up. After a 2-second pause,
 * two rupees spawn and the Tile_HOLE_CHEST tile gets the crumbled-wall sprite, its BoxCollider and
 * a door sound. Control then returns and the camera snaps onto dest. OnTriggerEnter sets dest and
 * move, Update uses move to step the camera every frame, and ShiftPlayerUp clears move and i to
 * end the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnterChestRoomFromBottom : MonoBehaviour
{
    public AudioClip door_sound_clip;
    public Sprite crumbledWall;
    public Transform blue_rupee;
    private GameObject cam, player;
    private Vector3 dest;
    private bool move;
    private float i = 0;
    private float rate = .045f;
    /// <summary>
    /// Reset at the start of every Update, so extra trigger entries that arrive before the next
    /// frame do nothing.
    /// </summary>
    private bool isColliding = false;

    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.Find("Main Camera");
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        isColliding = false;
        if (move)
        {
            // Each new ShiftCameraUp run does a single Lerp step and then yields, so the easing
            // comes from one fresh run per frame.
            StartCoroutine("ShiftCameraUp");
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if(isColliding)
        {
            return;
        }
        isColliding = true;
        if (other.tag == "Player")
        {
            dest = new Vector3(cam.transform.position.x, cam.transform.position.y + 11,
                cam.transform.position.z);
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
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }

    IEnumerator ShiftPlayerUp()
    {
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 4);
        // At 4 units per second, this moves the player about 3.28 units.
        yield return new WaitForSecondsRealtime(.82f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        yield return new WaitForSecondsRealtime(2);
        Instantiate(blue_rupee, new Vector3(36, 16, 0), Quaternion.identity);
        Instantiate(blue_rupee, new Vector3(42, 17, 0), Quaternion.identity);
        GameObject.Find("Tile_HOLE_CHEST").GetComponent<SpriteRenderer>().sprite = crumbledWall;
        GameObject.Find("Tile_HOLE_CHEST").GetComponent<BoxCollider>().enabled = true;
        AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        move = false;
        i = 0;
        StopCoroutine("ShiftCameraUp");
        // Snaps the camera exactly onto the 11-unit offset, however far the easing got.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerUp");
    }
}
