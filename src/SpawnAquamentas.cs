/*
 * When the player enters the trigger and dead is not set, it waits 2.5 s of real time and then
 * instantiates the aquamentas prefab at a fixed world point. Each such entry spawns another copy,
 * because dead is the only guard and it is only read here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnAquamentas : MonoBehaviour
{
    public Rigidbody aquamentas;
    public bool dead;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !this.dead)
        {
            StartCoroutine("Spawn");
        }
    }

    IEnumerator Spawn()
    {
        //Timer to wait before spawning aquamentas
        yield return new WaitForSecondsRealtime(2.5f);

        //Spawn aquamentas
        Instantiate(aquamentas, new Vector3(74, 49.5f, 0f), Quaternion.identity);

        StopCoroutine("Spawn");
    }
}
