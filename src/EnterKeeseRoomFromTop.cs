/*
 * Scrolls down into the next room when the Player enters this trigger, using the same per-frame
 * camera easing and player push as the other door triggers. After the 2.66-second move, it checks
 * the LockDoor on Tile_DOOR_RIGHT_KEESE. If that door is not unlocked, Tile_KEESE_DOOR gets the
 * locked sprite, its BoxCollider and a door sound. Control then returns to the player, move and i
 * are cleared, and the camera is set to dest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnterKeeseRoomFromTop : MonoBehaviour
{
    GameObject cam, player;
    Vector3 dest;
    bool move;
    float i = 0;
    float rate = .045f;
    public Sprite lockedDoor;
    public AudioClip door_sound_clip;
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
            StartCoroutine("ShiftCameraDown");
        }
    }


        void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Example: a camera at y=11 gives a dest of y=0.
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
            i += Time.deltaTime * rate;
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }

    IEnumerator ShiftPlayerDown()
    {
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, -4);
        yield return new WaitForSecondsRealtime(.66f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        yield return new WaitForSecondsRealtime(2);
        // Once that LockDoor reports unlocked, entering leaves Tile_KEESE_DOOR as it was; until
        // then, every entry shuts it again.
        if (!GameObject.Find("Tile_DOOR_RIGHT_KEESE").GetComponent<LockDoor>().unlocked)
        {
            GameObject.Find("Tile_KEESE_DOOR").GetComponent<SpriteRenderer>().sprite = lockedDoor;
            GameObject.Find("Tile_KEESE_DOOR").GetComponent<BoxCollider>().enabled = true;
            AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
        }
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        move = false;
        // Zeroing i makes the next transition ease from the start.
        i = 0;
        StopCoroutine("ShiftCameraDown");
        StopCoroutine("ShiftPlayerDown");
        cam.transform.position = dest;
    }
}
