/*
 * Starts a timed detonation as soon as the object is created. It plays the placement sound, waits
 * one real-time second, then plays the explosion sound and spawns seven blast objects in a cluster
 * around its own position. Finally it destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explode : MonoBehaviour
{
    public AudioClip explode_sound_clip;
    public AudioClip place_sound_clip;
    public Transform blast;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Detonate");
    }

    IEnumerator Detonate()
    {
        AudioSource.PlayClipAtPoint(place_sound_clip, Camera.main.transform.position);
        // Real-time wait, so the fuse still runs when the time scale is changed.
        yield return new WaitForSecondsRealtime(1);
        AudioSource.PlayClipAtPoint(explode_sound_clip, Camera.main.transform.position);
        // The blasts form a hexagon around the centre. For example, a bomb at (2,3) spawns blasts
        // at (2,3), (1.34,3), (2.66,3), (1.67,3.5), (2.33,3.5), (1.67,2.5) and (2.33,2.5).
        Instantiate(blast, new Vector3(transform.position.x, transform.position.y, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x-0.66f, transform.position.y, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x+0.66f, transform.position.y, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x - 0.33f, transform.position.y + 0.5f, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x + 0.33f, transform.position.y + 0.5f, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x - 0.33f, transform.position.y - 0.5f, transform.position.z),
            Quaternion.identity);
        Instantiate(blast, new Vector3(transform.position.x + 0.33f, transform.position.y - 0.5f, transform.position.z),
            Quaternion.identity);

        // Destroying the bomb ends the coroutine, so each bomb explodes once.
        Destroy(gameObject);
    }
}
