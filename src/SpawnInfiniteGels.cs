/*
 * Every time the player enters, it spawns five gels after 0.88 s of real time. With no spawned
 * flag the gel count grows with each entry. It checks the collider's name rather than its tag, so
 * only an object named exactly "Player" sets it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnInfiniteGels : MonoBehaviour
{
    public Rigidbody gel;

    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            StartCoroutine("Spawn");
        }
    }

    IEnumerator Spawn()
    {
        // This delay is shorter than the 2.5 s the other spawners use.
        yield return new WaitForSecondsRealtime(0.88f);

        Instantiate(gel, new Vector3(11f, 27f, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(5f, 30f, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(7f, 25f, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(13f, 30f, 0f), Quaternion.identity);
        Instantiate(gel, new Vector3(3f, 24f, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
