/*
 * Plays the opening walk into the dungeon. Awake fixes the screen resolution. Start finds the
 * Player and runs EnterDungeon, which plays a running sound, moves the player up, swaps
 * Tile_ENTRANCE to the crumbled-wall sprite with a door sound, and then hands control over and
 * starts the main camera's AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public Sprite crumbledWall;
    public AudioClip door_sound_clip;
    public AudioClip running_sound_clip;

    private GameObject player;
    void Awake()
    {
        // Full-screen mode at 450 by 385.
        Screen.SetResolution(450, 385, true);
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        StartCoroutine("EnterDungeon");
    }

    IEnumerator EnterDungeon()
    {
        AudioSource.PlayClipAtPoint(running_sound_clip, Camera.main.transform.position);
        yield return new WaitForSecondsRealtime(.5f);
        // Half a second at 4 units per second moves the player 2 units up.
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 4);
        yield return new WaitForSecondsRealtime(.5f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        GameObject.Find("Tile_ENTRANCE").GetComponent<SpriteRenderer>().sprite = crumbledWall;
        AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
        yield return new WaitForSecondsRealtime(1);
        // Control comes back only after the full 2-second intro of 0.5, 0.5 and 1 s.
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        Camera.main.GetComponent<AudioSource>().Play();
        StopCoroutine("EnterDungeon");
    }
}
