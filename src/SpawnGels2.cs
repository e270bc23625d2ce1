/*
 * The player's first entry spawns five gels. Each later entry turns back on the gels already in
 * this room. Whether the gels have spawned is kept on the Key22 component of the object named
 * Tile_HOLE_1, not on this script, so every reader of that flag shares it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGels2 : MonoBehaviour
{
    public Rigidbody gel;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!GameObject.Find("Tile_HOLE_1").GetComponent<Key22>().spawned)
            {
                StartCoroutine("Spawn");
                // The flag is set as the coroutine starts, so entering again during the 2.5 s wait
                // takes the Respawn path.
                GameObject.Find("Tile_HOLE_1").GetComponent<Key22>().spawned = true;
            }
            else
                StartCoroutine("Respawn");
        }
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        GameObject[] gels = GameObject.FindGameObjectsWithTag("Gel");

        foreach (GameObject g in gels)
        {
            // The box runs from 32.99 to 46.01 in x and from 33.99 to 42.01 in y, which covers the
            // five spawn points. A gel at (43, 38) qualifies, and one at (30, 38) from the
            // neighbouring room does not.
            if (g.transform.position.x < 46.01f && g.transform.position.x > 32.99f && g.transform.position.y < 42.01f && g.transform.position.y > 33.99f)
            {
                // The sprite, Gel and collider are turned back on together, so a gel that matched
                // stays hidden or inert only if its object was removed.
                g.GetComponent<SpriteRenderer>().enabled = true;
                g.GetComponent<Gel>().enabled = true;
                g.GetComponent<BoxCollider>().enabled = true;
            }
        }

        StopCoroutine("Respawn");
    }
    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        Instantiate(gel, new Vector3(39, 37, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(42, 40, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(37, 40, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(36, 38, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(43, 38, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
