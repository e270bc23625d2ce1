/*
 * The player's first entry spawns eight keese, and later entries turn back on the keese already in
 * this room. The first-spawn flag is keeseSpawned on the KeeseSpawned component of the object
 * named Tile_HOLE_2, so it is kept outside this trigger and shared with that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnKeese1 : MonoBehaviour
{
    public Rigidbody keese;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!GameObject.Find("Tile_HOLE_2").GetComponent<KeeseSpawned>().keeseSpawned)
            {
                StartCoroutine("Spawn");
                // Setting the flag before the 2.5 s wait ends means a quick second entry
                // re-enables instead of doubling the eight keese.
                GameObject.Find("Tile_HOLE_2").GetComponent<KeeseSpawned>().keeseSpawned = true;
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
            // The box runs from 48.99 to 62.01 in x and from 22.99 to 31.01 in y, which holds
            // every spawn point from (51, 29) to (61, 24). The x range matches SpawnGoriya1's
            // room, but the y range differs.
            if (k.transform.position.x < 62.01f && k.transform.position.x > 48.99f && k.transform.position.y < 31.01f && k.transform.position.y > 22.99f)
            {
                // Each keese that matches gets its sprite, Keese script and collider turned back
                // on, whichever of them had been disabled.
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

        // The eight positions are fixed world coordinates, so moving this room in the scene would
        // leave the keese in their old places.
        Instantiate(keese, new Vector3(60, 26, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(61, 24, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(58, 25, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(54, 25, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(56, 27, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(53, 30, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(57, 29, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(51, 29, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
