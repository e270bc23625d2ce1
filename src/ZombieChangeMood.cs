/*
 * Runs a one-time scripted explosion when the object named Player enters this trigger. After 0.88
 * real seconds it switches the camera's music, plays the explosion sound, and turns three spawn
 * tiles into hole sprites with a cluster of blasts at each. After 0.2 s more it marks door1
 * unlocked in the player's RoundManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieChangeMood : MonoBehaviour {

    public AudioClip explode_sound_clip, new_music;
    public Transform blast;

    public Sprite hole1;
    public Sprite hole2;
    public Sprite hole3;

    bool done;
    bool isColliding;

	void OnTriggerEnter(Collider coll)
	{
        // Matches the entering object by name rather than by tag.
        if(coll.name == "Player")
        {
            if (isColliding)
                return;
            isColliding = true;

            // done is set as soon as Detonate starts, so entering again never starts a second
            // detonation.
            if (!done)
            {
                StartCoroutine("Detonate");
                done = true;
            }
        }
	}

	void Update()
	{
        // Clearing the flag every frame means the guard in OnTriggerEnter only drops the extra
        // enter events that arrive between two Updates.
        isColliding = false;
	}

    IEnumerator Detonate()
    {
        yield return new WaitForSecondsRealtime(0.88f);

        // Assigning the clip and then calling Play restarts the camera's AudioSource on the new
        // track.
        Camera.main.GetComponent<AudioSource>().clip = new_music;

        Camera.main.GetComponent<AudioSource>().Play();

        AudioSource.PlayClipAtPoint(explode_sound_clip, Camera.main.transform.position);

        GameObject.Find("Tile_SPAWN1").GetComponent<SpriteRenderer>().sprite = hole1;

        // Each cluster is four blasts at fixed world positions: a centre and three neighbours half
        // a unit away, for example (19, 12.5) with left, right and up.
        Instantiate(blast, new Vector3(19f, 12.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(18.5f, 12.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(19.5f, 12.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(19f, 13f, 0f), Quaternion.identity);

        GameObject.Find("Tile_SPAWN2").GetComponent<SpriteRenderer>().sprite = hole2;

        Instantiate(blast, new Vector3(17.5f, 15f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(18f, 15f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(17.5f, 14.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(17.5f, 15.5f, 0f), Quaternion.identity);

        GameObject.Find("Tile_SPAWN3").GetComponent<SpriteRenderer>().sprite = hole3;

        Instantiate(blast, new Vector3(18f, 19.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(18.5f, 19.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(17.5f, 19.5f, 0f), Quaternion.identity);
        Instantiate(blast, new Vector3(18f, 19f, 0f), Quaternion.identity);

        yield return new WaitForSecondsRealtime(0.2f);

        // This needs an active object named Player with a RoundManager. The wait places the unlock
        // 0.2 s after the blasts are spawned.
        GameObject.Find("Player").GetComponent<RoundManager>().door1unlocked = true;

        done = true;
    }
}
