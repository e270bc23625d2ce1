/*
 * Spawns five Stalfos 2.5 real-time seconds after the player first enters this trigger. Later
 * entries wait the same delay, then switch the renderer, MoveRandomly script and collider back on
 * for each Stalfo-tagged object inside this area's rectangle. The private spawned flag, set as
 * soon as Spawn starts, decides which coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnStalfos2 : MonoBehaviour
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
                // Each re-entry starts its own Respawn, and each one re-enables after its own 2.5
                // s.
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
            // Strict bounds x 34.99–46.01 and y 22.99–31.01 cover all five spawn points; (35, 26)
            // lies just inside the left edge.
            if (item.transform.position.x < 46.01f && item.transform.position.x > 34.99f && item.transform.position.y < 31.01f && item.transform.position.y > 22.99f)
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
        Instantiate(stalfo, new Vector3(38, 30, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(42, 29, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(44, 25, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(35, 26, 0), Quaternion.identity);
        Instantiate(stalfo, new Vector3(37, 27, 0), Quaternion.identity);
        StopCoroutine("Spawn");
    }
}
