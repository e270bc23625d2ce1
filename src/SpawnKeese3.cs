/*
 * Spawns four Keese from the keese prefab 2.5 real-time seconds after the player first enters this
 * trigger. Each later entry waits the same delay, then re-enables the renderer, Keese script and
 * collider of every Keese-tagged object inside a fixed rectangle. The spawned flag is the only
 * state, and it chooses between the two coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnKeese3 : MonoBehaviour
{
    public Rigidbody keese;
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
                // Each re-entry starts its own Respawn, so entries in quick succession each revive
                // after their own 2.5 s delay.
                StartCoroutine("Respawn");
            }
        }
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);
        GameObject[] g = GameObject.FindGameObjectsWithTag("Keese");
        foreach (GameObject item in g)
        {
            // Bounds are strict, x 16.99–30.01 and y 42.99–51.01, and they enclose all four spawn
            // points; for example (17.5, 49) passes.
            if (item.transform.position.x < 30.01f && item.transform.position.x > 16.99f && item.transform.position.y < 51.01f && item.transform.position.y > 42.99f)
            {
                item.GetComponent<SpriteRenderer>().enabled = true;
                item.GetComponent<Keese>().enabled = true;
                item.GetComponent<BoxCollider>().enabled = true;
            }
        }
        StopCoroutine("Respawn");
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);
        Instantiate(keese, new Vector3(26, 50, 0), Quaternion.identity);
        Instantiate(keese, new Vector3(29, 46, 0), Quaternion.identity);
        Instantiate(keese, new Vector3(21, 46, 0), Quaternion.identity);
        Instantiate(keese, new Vector3(17.5f, 49, 0), Quaternion.identity);
        StopCoroutine("Spawn");
    }
}
