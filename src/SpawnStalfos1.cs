/*
 * Spawns three Stalfos 2.5 real-time seconds after the player first enters this trigger. Later
 * entries instead wait the same delay and re-enable the renderer, MoveRandomly script and collider
 * of the Stalfo-tagged objects in this area. The spawned flag picks the path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnStalfos1 : MonoBehaviour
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
                // Each re-entry starts a separate Respawn with its own delay.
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
            // Strict bounds x 32.99–46.01 and y 11.99–20.01 hold all three spawn points; for
            // example (43, 14) passes.
            if (item.transform.position.x < 46.01f && item.transform.position.x > 32.99f && item.transform.position.y < 20.01f && item.transform.position.y > 11.99f)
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
        Instantiate(stalfo, new Vector3(35, 18, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(43, 14, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(38, 15, 0), Quaternion.identity);
        StopCoroutine("Spawn");
    }
}
