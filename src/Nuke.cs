/*
 * On player contact, stops, sets on fire and retags every Keese, one each tenth of a second, then
 * removes this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Nuke : MonoBehaviour
{

    public Sprite fire;
    public AudioClip fire_sound_clip;


    void OnTriggerEnter(Collider Coll)
    {
        GameObject collider = Coll.gameObject;
        if (collider.tag == "Player")
        {
            StartCoroutine("NukeAllZombies");
        }
    }

    IEnumerator NukeAllZombies()
    {
        // The Keese list is taken once at the start, so any that appear during the waits are not
        // included.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Keese");
        foreach (GameObject zombie in zombies)
        {
            // One the player killed during an earlier wait is already gone.
            if (zombie == null)
            {
                continue;
            }
            zombie.GetComponent<AIPath>().speed = 0;
            zombie.GetComponentInChildren<SpriteRenderer>().sprite = fire;
            zombie.transform.GetChild(0).gameObject.tag = "Sword";
            AudioSource.PlayClipAtPoint(fire_sound_clip, Camera.main.transform.position);
            yield return new WaitForSecondsRealtime(.1f);
            Destroy(zombie);
        }
        // Removed only after the loop, because destroying the object earlier would end the
        // coroutine it runs.
        Destroy(gameObject);
        StopCoroutine("NukeAllZombies");

    }


}
