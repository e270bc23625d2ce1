/*
 * Takes hits for the boss through a trigger collider on a child of the Aquamentas object. Bow,
 * Sword and blast each remove one point of health, play the damage sound, and then either flash
 * the parent or call Die at zero. Boomerang freezes the parent without doing damage. With health
 * 6, the sixth damaging hit kills.
 */
using UnityEngine;

public class Aquamentas_Head : MonoBehaviour
{

    public int health = 6;

    private void OnTriggerEnter(Collider Coll) {
        GameObject other = Coll.gameObject;

        if(other.tag == "Bow") {
            health -= 1;
            AudioSource.PlayClipAtPoint(this.gameObject.transform.parent.GetComponent<Aquamentas>().take_damage_sound_clip, Camera.main.transform.position);
            if(health <= 0) {
                Die();
            } else {
                StartCoroutine(this.gameObject.transform.parent.GetComponent<Aquamentas>().Flash());
            }
        } else if(other.tag == "Sword") {
            health -= 1;
            AudioSource.PlayClipAtPoint(this.gameObject.transform.parent.GetComponent<Aquamentas>().take_damage_sound_clip, Camera.main.transform.position);
            if(health <= 0) {
                Die();
            } else {
                StartCoroutine(this.gameObject.transform.parent.GetComponent<Aquamentas>().Flash());
            }
        } else if(other.tag == "Boomerang") {
            // frozen must be set before Freeze runs, because Freeze only waits and then clears it.
            this.gameObject.transform.parent.GetComponent<Aquamentas>().frozen = true;
            // The coroutine runs on this head component, not on the parent.
            StartCoroutine(this.gameObject.transform.parent.GetComponent<Aquamentas>().Freeze());
        } else if(other.tag == "blast") {
            health -= 1;
            AudioSource.PlayClipAtPoint(this.gameObject.transform.parent.GetComponent<Aquamentas>().take_damage_sound_clip, Camera.main.transform.position);
            if(health <= 0) {
                Die();
            } else {
                StartCoroutine(this.gameObject.transform.parent.GetComponent<Aquamentas>().Flash());
            }
        }

    }

    void Die() {
        // Sets dead on the SpawnAquamentas of the door tile object. It then reveals the health
        // upgrade by enabling its renderer and collider, and destroys the parent, which takes this
        // head with it.
        GameObject.Find("Tile_DOOR_BOTTOM_BOSS").GetComponent<SpawnAquamentas>().dead = true;
        AudioSource.PlayClipAtPoint(this.gameObject.transform.parent.GetComponent<Aquamentas>().boss_death_sound_clip, Camera.main.transform.position);
        GameObject healthUpgrade;
        healthUpgrade = GameObject.Find("Health Increase");
        healthUpgrade.GetComponent<SpriteRenderer>().enabled = true;
        healthUpgrade.GetComponent<BoxCollider>().enabled = true;
        
        Destroy(this.gameObject.transform.parent.gameObject);
    }
}
