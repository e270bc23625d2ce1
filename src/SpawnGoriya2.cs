/*
 * The player's first entry spawns three goriyas, and later entries turn back on the ones already
 * here. Unlike its sibling spawners, this one keeps its flag in a private field, so the flag
 * belongs to this component alone and no other object reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGoriya2 : MonoBehaviour
{
    public Rigidbody goriya;
    private bool spawned;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!spawned)
            {
                StartCoroutine("Spawn");
                // The flag flips before the 2.5 s delay runs out, so re-entering quickly gives a
                // Respawn instead of a duplicate set.
                spawned = true;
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
            // The box runs from 32.99 to 46.01 in x and from 55.99 to 64.01 in y. For example, the
            // goriya spawned at (41, 62) lies inside it.
            if (g.transform.position.x < 46.01f && g.transform.position.x > 32.99f && g.transform.position.y < 64.01f && g.transform.position.y > 55.99f)
            {
                // Only the sprite, Goriya script and collider are turned back on, and matching
                // objects are found by tag and position alone.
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

        Instantiate(goriya, new Vector3(39, 59, 0f), Quaternion.identity);
        Instantiate(goriya, new Vector3(41, 62, 0f), Quaternion.identity);
        Instantiate(goriya, new Vector3(38, 62, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
