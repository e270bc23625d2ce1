/*
 * Spawns three Stalfos 2.5 real-time seconds after the player first enters this trigger. Later
 * entries wait the same delay and re-enable the renderer, MoveRandomly script and collider of
 * Stalfo-tagged objects in this area. The spawned flag routes each entry to Spawn or Respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnStalfos3 : MonoBehaviour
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
                spawned = true;
            }
            else
            {
                // A separate Respawn is started for each re-entry.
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
            // Strict bounds x 32.99–46.01 and y 44.99–53.01 contain all three spawn points; for
            // example (40, 51) passes.
            if (item.transform.position.x < 46.01f && item.transform.position.x > 32.99f && item.transform.position.y < 53.01f && item.transform.position.y > 44.99f)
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
        Instantiate(stalfo, new Vector3(35, 50, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(44, 49, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(40, 51, 0), Quaternion.identity);
        StopCoroutine("Spawn");
    }
}
