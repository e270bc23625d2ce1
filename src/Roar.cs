using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the roar clip 2.66 s after the player enters, once per entry.
/// </summary>
public class Roar : MonoBehaviour
{
    public AudioClip roar_sound_clip;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine("PlayRoar");
        }
    }

    IEnumerator PlayRoar()
    {
        yield return new WaitForSecondsRealtime(2.66f);
        // Played at the camera so the roar is heard at full volume whatever the trigger's
        // position.
        AudioSource.PlayClipAtPoint(roar_sound_clip, Camera.main.transform.position);

        StopCoroutine("PlayRoar");
    }
}
