using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns one key at a fixed spot a short while after the player enters this trigger.
/// </summary>
public class Key34 : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where a Key is dropped after the boomerang is
    /// collected. With this custom object class two possible outcomes can be easily handled
    /// within one room, resulting in a Key spawning or No Key spawning.
    /// </summary>

    public Transform key; // Key object
    public int killCount; // track number of enemies killed
    public bool spawned; // track to make sure the trap only spawns one time
    public bool spawnedBoomerang; // track to make sure only one boomerang spawns
    /// <summary>
    /// This flag is private and is only set after spawning, so a key spawns once per lifetime of
    /// this component.
    /// </summary>
    private bool spawnedKey; // track to ensure a key is not spawned if no key is spawned
    // originally

    /// <summary>
    /// OnTriggerEnter is used rather than an if statement in the Update() method because there
    /// are no kill checks for this room.
    /// </summary>
    /// <param name="other">The collider object that the trigger is checking this script against.
    /// </param>
    void OnTriggerEnter(Collider other)
    {
        // Each entry starts a new coroutine, so re-entering within the delay queues several; only
        // the first one spawns, because of spawnedKey.
        if(other.tag == "Player") { StartCoroutine("SpawnKey"); } // spawn only with player
    }

    /// <summary>
    /// Coroutine method to delay Key spawning and have the object arrive at a specific location.
    /// </summary>
    /// <returns>IEnumerator to be used in an iterator object by the coroutine</returns>
    IEnumerator SpawnKey()
    {
        // Real-time wait, so the delay is not affected by the time scale.
        yield return new WaitForSecondsRealtime(2.66f);
        if(!spawnedKey)
        {
            // The spawn position is in fixed world coordinates, not relative to this trigger.
            Instantiate(key, new Vector3(74f, 35f, 0f), Quaternion.identity);
            spawnedKey = true;
        }
        StopCoroutine("SpawnKey");
    }
}
