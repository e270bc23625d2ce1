using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On player entry, scrolls the camera one room left and walks the player in. Afterwards it closes
/// the door unless it has already been unlocked through the unlock flag.
/// </summary>
public class LockDoor : MonoBehaviour {

    /// <summary>
    /// This script is used for enemy spawning rooms
    /// without a key object, for the puzzle area with back tracking,
    /// the baracade which needs the bombs key item,
    /// and the top section with the four different enemies.
    /// </summary>

    public bool spawned; // whether or not to spawn another enemy to boost up death count
    public int killCount; // keeps track of enemy count
    /// <summary>
    /// Others set this flag, as Keese.Die does; Update then opens the door once.
    /// </summary>
    public bool unlock; // bool that gets set to true when all enemies are dead
    /// <summary>
    /// A one-shot latch: after it is set, unlock no longer re-plays the sound, and ShiftPlayerL
    /// skips re-locking.
    /// </summary>
    public bool unlocked; // bool for check to play unlock sound only one time
    public Sprite lockedDoor; // when locked set to this sprite
    public Sprite unlockedDoor; // when unlocked set to this sprite
    public AudioClip door_sound_clip; // door sound
    
    private GameObject player;
    private GameObject cam;
    public GameObject door; // the door this room locks; Tile_KEESE_DOOR when none is set
    private Vector3 dest;
    private bool move = false;
    /// <summary>
    /// Interpolation factor for the camera lerp; it rises by 0.045 per second of frame time, e.g.
    /// about 0.00075 per frame at 60 fps.
    /// </summary>
    private float i = 0;
    private float rate = 0.045f;

    void Start () {

        // get reference variables
        player = GameObject.Find("Player");
        cam = GameObject.Find("Main Camera");
        // Each LockDoor acts on its own door; one with none set falls back to the keese room's tile.
        if (door == null)
        {
            door = GameObject.Find("Tile_KEESE_DOOR");
        }
    }

    void Update () {

        // if the unlock bool is set to true change the sprite
        if (unlock && !unlocked)
        {
            door.GetComponent<SpriteRenderer>().sprite = unlockedDoor;
            door.GetComponent<BoxCollider>().enabled = false;
            // play sound effect

            AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
            unlocked = true;
        }

        // lerp the camera
        if (move == true)
        {
            // A new ShiftCameraL is started every frame while move is true; each one advances only
            // one step, so the camera moves once per frame.
            StartCoroutine("ShiftCameraL");
        }
	}

    /// <summary>
    /// Collision script for the player to go to the adjacent room and the barrier to prevent
    /// access until more Keese are defeated.
    /// </summary>
    /// <param name="other">The Collider for the OnTriggerEnter collision detection method</param>
    void OnTriggerEnter(Collider other)
    {
        // if player detected change current room
        if (other.tag == "Player")
        {
            // calculate destination
            dest = new Vector3(cam.transform.position.x - 16f, cam.transform.position.y, cam.transform.position.z);
            // get ready to lerp
            move = true;
            // turn off collider for player
            player.GetComponent<Collider>().enabled = false;
            // lock player movement
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            // stop player movement
            player.GetComponent<Rigidbody>().velocity = new Vector2(0f, 0f);
            // start player shifting
            StartCoroutine("ShiftPlayerL");
        }
    }

    /// <summary>
    /// Method to be used to move the camera from one room to another.
    /// </summary>
    /// <returns>IEnumerator to be used in an iterator object by the coroutine</returns>
    IEnumerator ShiftCameraL()
    {
        // if there is distance to still cover
        if (i < 1.0)
        {
            i += Time.deltaTime * rate;
            // Lerping from the current position with a growing factor gives an ease-out; the
            // scroll is then snapped to dest when ShiftPlayerL ends.
            cam.transform.position = Vector3.Lerp(cam.transform.position, dest, i);
            yield return null;
        }
    }

    /// <summary>
    /// Method to be used to determine the velocity of the player when the barriers are activate to
    /// prevent the player from going to another room early.
    /// </summary>
    /// <returns>IEnumerator to be used in an iterator object by the coroutine</returns>
    IEnumerator ShiftPlayerL()
    {
        // keep player running briefly into the next room
        player.GetComponent<Rigidbody>().velocity = new Vector2(-4f, 0f);
        // The player walks left at 4 units per second for 0.88 seconds, about 3.5 units, into the
        // next room.
        yield return new WaitForSecondsRealtime(0.88f);

        // stop player
        player.GetComponent<Rigidbody>().velocity = new Vector2(0f, 0f);
        // This wait covers the rest of the camera scroll before the door closes and control
        // returns.
        yield return new WaitForSecondsRealtime(2f);

        // The door is re-locked only if the room has not already been cleared, so an unlocked door
        // stays open on later passes.
        if (!unlocked)
        {
            // change door graphic
            door.GetComponent<SpriteRenderer>().sprite = lockedDoor;
            // turn on door collider
            door.GetComponent<BoxCollider>().enabled = true;
            // play sound effect
            AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
        }

        // undo collider off
        player.GetComponent<Collider>().enabled = true;
        // unlock player movement
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        move = false;
        i = 0;
        // stop coroutines
        StopCoroutine("ShiftCameraL");
        // Snapping after the lerp stops guarantees the camera ends exactly one room over, whatever
        // i reached.
        cam.transform.position = dest;
        StopCoroutine("ShiftPlayerL");
    }
}
