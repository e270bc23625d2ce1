/*
 * When the player enters this trigger, it waits 2.66 real-time seconds, enables the sprite of the
 * object named Triforce, then disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnTriforce : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine("EnableTriforce");
        }
    }

    IEnumerator EnableTriforce()
    {
        yield return new WaitForSecondsRealtime(2.66f);
        GameObject.Find("Triforce").GetComponent<SpriteRenderer>().enabled = true;
        gameObject.GetComponent<SpawnTriforce>().enabled = false;
    }
}
