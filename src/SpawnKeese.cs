/*
 * The player's first entry spawns three keese, and later entries turn back on the keese already in
 * this room. The first-spawn flag is a private field, so it lives only on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnKeese : MonoBehaviour
{
    public Rigidbody keese;
    private bool spawned;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!spawned)
            {
                StartCoroutine("Spawn");
                // The flag is set at once, so an entry during the 2.5 s wait goes to Respawn
                // rather than spawning another three.
                spawned = true;
            }
            else
                StartCoroutine("Respawn");
        }
    }

    IEnumerator Respawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);

        // This local array has the same name as the keese prefab field and hides it inside
        // Respawn.
        GameObject[] keese = GameObject.FindGameObjectsWithTag("Keese");

        foreach (GameObject k in keese)
        {
            // The box runs from 16.99 to 30.01 in x and from 0.99 to 9.01 in y. The spawn point
            // (24, 2) passes with about one unit to spare below.
            if (k.transform.position.x < 30.01f && k.transform.position.x > 16.99f && k.transform.position.y < 9.01f && k.transform.position.y > 0.99f)
            {
                // The sprite, Keese script and collider are turned back on together, so any of
                // these three that were disabled come back.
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

        Instantiate(keese, new Vector3(19, 7, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(24, 2, 0f), Quaternion.identity);
        Instantiate(keese, new Vector3(26, 6, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
