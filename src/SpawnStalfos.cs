/*
 * Spawns five Stalfos from the stalfo prefab 2.5 real-time seconds after the player first touches
 * this trigger. Each later touch waits the same delay, then re-enables the renderer, MoveRandomly
 * script and collider of each Stalfo-tagged object inside one rectangle. The private spawned flag
 * is set right after the first Spawn starts, which sends all later entries to Respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//Enter level and spawn Stalfos
public class SpawnStalfos : MonoBehaviour
{
    public Rigidbody stalfo;
    private bool spawned;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!spawned)
            {
                StartCoroutine("Spawn");
                // Set at once rather than after the delay, so a second entry within 2.5 s already
                // takes the Respawn path.
                spawned = true;
            }
            else
            {
                StartCoroutine("Respawn");
            }
        }
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);
        GameObject[] g = GameObject.FindGameObjectsWithTag("Stalfo");
        foreach (GameObject item in g)
        {
            // Only objects strictly inside x 48.99–61.01 and y 0.99–9.01 are revived, so
            // Stalfo-tagged objects elsewhere are left alone; (61, 3) sits just inside the edge.
            if (item.transform.position.x < 61.01f && item.transform.position.x > 48.99f && item.transform.position.y < 9.01f && item.transform.position.y > 0.99f)
            {
                item.GetComponent<SpriteRenderer>().enabled = true;
                item.GetComponent<MoveRandomly>().enabled = true;
                item.GetComponent<BoxCollider>().enabled = true;
            }
        }
        StopCoroutine("Respawn");
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);
        Instantiate(stalfo, new Vector3(56, 8, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(54, 7, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(53, 2, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(60, 3, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(61, 3, 0), Quaternion.identity);
        StopCoroutine("Spawn");
    }
}
