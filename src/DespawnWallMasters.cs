/*
 * When the player enters this trigger, each object tagged "WallMaster" loses its box collider and
 * sprite; its other components and the object itself are left in place.
 */
using UnityEngine;

public class DespawnWallMasters : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")//Despawn WallMasters
        {
            GameObject[] wallmasters = GameObject.FindGameObjectsWithTag("WallMaster");
            foreach (GameObject wallmaster in wallmasters)
            {
                wallmaster.GetComponent<BoxCollider>().enabled = false;
                wallmaster.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
}
