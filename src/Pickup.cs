/*
 * When the player touches it, the player's maximum health is set to 8, the inventory life is
 * filled to 8, a sound plays and the item is removed.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{

    public AudioClip weapon_collection_sound_clip;
    public Inventory inventory;

    private GameObject player;

    void Start() {
        // The player is looked up once, in Start, and reused in the trigger.
        player = GameObject.Find("Player");
    }

    void OnTriggerEnter(Collider Coll)
    {
        if (Coll.tag == "Player") {
            player.GetComponent<Collector>().maxHealth = 8;
            // Adds one life at a time until return_Life reaches 8; at 8 or more it adds nothing.
            while(inventory.return_Life() < 8) {
                inventory.add_Life(1);
            }

            // Only the player uses it up; any other collider leaves it.
            AudioSource.PlayClipAtPoint(weapon_collection_sound_clip, Camera.main.transform.position);
            Destroy(gameObject);
        }
    }


}
