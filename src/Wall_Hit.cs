/*
 * Destroys this projectile when it enters a wall, a locked door or any listed enemy tag, and
 * clears the player's Sword firing flag. If firing was set at impact, sword_explosion is first
 * spawned at the projectile's position.
 */
using UnityEngine;

public class Wall_Hit : MonoBehaviour {

    GameObject player;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");
	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.tag == "Stalfo" || coll.tag == "wall" || coll.tag == "locked_door" || 
			coll.tag == "Keese" || coll.tag == "Gel" ||
			coll.tag == "Goriya" || coll.tag == "WallMaster" || coll.tag == "Aquamentas" || 
			coll.tag == "Aquamentas_Head")
        {
            if(player.GetComponent<Sword>().firing == true)
            {
                Instantiate(GameObject.Find("Player").GetComponent<Sword>().sword_explosion, gameObject.transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
            player.GetComponent<Sword>().firing = false;
        }
    }
}
