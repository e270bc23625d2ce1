/*
 * Reveals an old man's room. On player contact, Spawn waits 2.5 real seconds, shows one fire
 * sprite on each side and the old man, and sets burn. It then starts Speak, which shows letters
 * one by one. Once burn is set, Update swaps the two fire sprites on each side every 0.1 seconds
 * to animate them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OldManRoom : MonoBehaviour
{
    private float stepTime = 0.1f;
    private float nextStep;
    private bool flippedFire;
    public bool burn;
    public AudioClip secret_discovered_sound_clip;
    public AudioClip letter_sound_clip;


    void Update()
    {

        // nextStep limits the fire swap to once per stepTime, whatever the frame rate.
        if (Time.time > nextStep)
        {
            nextStep = Time.time + stepTime;

            // Each side has two sprites, and exactly one of each pair is enabled; flippedFire
            // selects which.
            if (burn && !flippedFire)
            {
                GameObject.Find("Fire2 Right").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Fire1 Right").GetComponent<SpriteRenderer>().enabled = false;

                GameObject.Find("Fire1 Left").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Fire2 Left").GetComponent<SpriteRenderer>().enabled = false;

                flippedFire = true;
            }
            else if (burn && flippedFire)
            {
                GameObject.Find("Fire2 Right").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("Fire1 Right").GetComponent<SpriteRenderer>().enabled = true;

                GameObject.Find("Fire1 Left").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("Fire2 Left").GetComponent<SpriteRenderer>().enabled = true;


                flippedFire = false;
            }

        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine("Spawn");
        }
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSecondsRealtime(2.5f);
        GameObject.Find("Fire1 Right").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Fire2 Left").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Old Man").GetComponent<SpriteRenderer>().enabled = true;
        burn = true;
        AudioSource.PlayClipAtPoint(secret_discovered_sound_clip, Camera.main.transform.position);
        StartCoroutine("Speak");
        StopCoroutine("Spawn");

    }

    IEnumerator Speak()
    {
        // Shows "Letter 1" through "Letter 30" with a sound each, 0.1 real seconds apart; each
        // name must find an active object or GetComponent is called on null.
        for (int i = 1; i < 31; i++)
        {
            string letter = "Letter " + i;
            GameObject.Find(letter).GetComponent<SpriteRenderer>().enabled = true;
            AudioSource.PlayClipAtPoint(letter_sound_clip, Camera.main.transform.position);
            yield return new WaitForSecondsRealtime(.1f);
        }
    }


}
