/*
 * The player's first entry spawns six keese, and later entries turn back on the keese already in
 * this room. The first-spawn flag is spawned on the LockDoor component of the object named
 * Tile_DOOR_RIGHT_KEESE, so it is shared with that door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnKeese2 : MonoBehaviour
{
    public Rigidbody keese;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!GameObject.Find("Tile_DOOR_RIGHT_KEESE").GetComponent<LockDoor>().spawned)
            {
                StartCoroutine("Spawn");
                // The flag flips as soon as Spawn starts, so re-entering during the 2.5 s wait
                // re-enables instead of spawning six more.
                GameObject.Find("Tile_DOOR_RIGHT_KEESE").GetComponent<LockDoor>().spawned = true;
            }
            else
                StartCoroutine("Respawn");
        }

    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        GameObject[] keese = GameObject.FindGameObjectsWithTag("Keese");

        foreach (GameObject k in keese)
        {
            // The box runs from 16.99 to 30.01 in x and from 22.99 to 31.01 in y. This is the same
            // x span as SpawnKeese but higher up, and it holds the spawn points, for example (27,
            // 28).
            if (k.transform.position.x < 30.01f && k.transform.position.x > 16.99f && k.transform.position.y < 31.01f && k.transform.position.y > 22.99f)
            {
                // Matching keese get their sprite, Keese script and collider turned back on.
                k.GetComponent<SpriteRenderer>().enabled = true;
                k.GetComponent<Keese>().enabled = true;
                k.GetComponent<BoxCollider>().enabled = true;
            }
        }

        StopCoroutine("Respawn");
    }
    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        Instantiate(keese, new Vector3(19, 30, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(21, 28, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(18, 25, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(24, 25, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(23, 30, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(27, 28, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
