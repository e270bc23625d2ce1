/*
 * Sets the roar flag of the BossRoar on the left boss door to false when the player enters, unless
 * the spawner reports the boss dead.
 */
using UnityEngine;

public class NoBossRoar : MonoBehaviour
{
   

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && !GameObject.Find("Tile_DOOR_BOTTOM_BOSS").GetComponent<SpawnAquamentas>().dead) {
            GameObject.Find("Tile_DOOR_LEFT_BOSS").GetComponent<BossRoar>().play = false;
        }
    }



}
