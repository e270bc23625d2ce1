/*
 * The player's first entry spawns three goriyas. Later entries turn back on the goriyas already in
 * this room. The flag that records the first spawn lives on the Key34 component of the object
 * named Tile_DOOR_LEFT_BOSS, so it is shared with that door object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGoriya1 : MonoBehaviour
{
    public Rigidbody goriya;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!GameObject.Find("Tile_DOOR_LEFT_BOSS").GetComponent<Key34>().spawned)
            {
                StartCoroutine("Spawn");
                // The flag is set before the delay ends, so an entry during the 2.5 s wait
                // re-enables instead of spawning a second set.
                GameObject.Find("Tile_DOOR_LEFT_BOSS").GetComponent<Key34>().spawned = true;
            }
            else
                StartCoroutine("Respawn");
        }
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        GameObject[] goriyas = GameObject.FindGameObjectsWithTag("Goriya");

        foreach (GameObject g in goriyas)
        {
            // The box runs from 48.99 to 62.01 in x and from 33.99 to 42.01 in y, just around the
            // spawn points. For example, (55, 38) passes.
            if (g.transform.position.x < 62.01f && g.transform.position.x > 48.99f && g.transform.position.y < 42.01f && g.transform.position.y > 33.99f)
            {
                // The sprite, Goriya script and collider are turned back on, which undoes any
                // disabling of these three components.
                g.GetComponent<SpriteRenderer>().enabled = true;
                g.GetComponent<Goriya>().enabled = true;
                g.GetComponent<BoxCollider>().enabled = true;
            }
        }

        StopCoroutine("Respawn");
    }
    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        Instantiate(goriya, new Vector3(57, 36, 0f), Quaternion.identity);
        Instantiate(goriya, new Vector3(57, 40, 0f), Quaternion.identity);
        Instantiate(goriya, new Vector3(55, 38, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
