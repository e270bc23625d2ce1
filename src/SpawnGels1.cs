/*
 * The player's first entry spawns three gels. Later entries turn back on the gels already in this
 * room. The "already spawned" flag lives on the Pushed component of the object named
 * Tile_OLD_MAN_PUSHABLE_BLOCK, so it is shared with that object and outlasts this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGels1 : MonoBehaviour
{
    public Rigidbody gel;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!GameObject.Find("Tile_OLD_MAN_PUSHABLE_BLOCK").GetComponent<Pushed>().spawned)
            {
                StartCoroutine("Spawn");
                // The flag is set right away rather than after the 2.5 s delay, so a second entry
                // during that delay goes to Respawn.
                GameObject.Find("Tile_OLD_MAN_PUSHABLE_BLOCK").GetComponent<Pushed>().spawned = true;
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
            // Only gels with x between 16.99 and 30.01 and y between 33.99 and 42.01 count, a box
            // that holds all three spawn points. For example, the gel at (23, 39) passes.
            if (g.transform.position.x < 30.01f && g.transform.position.x > 16.99f && g.transform.position.y < 42.01f && g.transform.position.y > 33.99f)
            {
                // Turning the sprite, Gel script and collider back on undoes any disabling of
                // these three parts.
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

        Instantiate(gel, new Vector3(23, 39, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(20, 37, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(27, 37, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
