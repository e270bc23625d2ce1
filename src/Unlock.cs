/*
 * Sells a door tile for 10 rupees. While the player is inside this trigger, the price sprite (the
 * parent's second child) is shown and bobs up and down. A Shift press with at least 10 rupees
 * pays, moves the parent to the Default layer, rescans the A* grid graph, flags the matching door
 * in the player's RoundManager and deactivates the parent. Leaving the trigger hides the price and
 * returns it to its start position.
 */
using UnityEngine;

public class Unlock : MonoBehaviour {

	private GameObject price;
	public Inventory inv;
    public AudioClip rupees_decreasing_sound_clip;

	private float nextBob;
	private float bobTime = 0.5f;
	private bool movingUp;
	private Vector3 home;

	// Use this for initialization
	void Start () {
		price = this.transform.parent.GetChild (1).gameObject;
		home = price.transform.position;
	}

	void Update(){

		if(price.GetComponent<SpriteRenderer> ().enabled == true){
			// Every 0.5 s the vertical velocity flips between -0.5 and +0.5, so the price swings
			// about 0.25 units around home.
			if(Time.time > nextBob){
				nextBob = Time.time + bobTime;

				if(movingUp){
					price.GetComponent<Rigidbody> ().velocity = new Vector2 (0f, -.5f);
					movingUp = false;
				}

				else{
					price.GetComponent<Rigidbody> ().velocity = new Vector2 (0f, 0.5f);
					movingUp = true;
				}
			}
		}

		if(inv.return_Rupees() >= 10 && price.GetComponent<SpriteRenderer> ().enabled == true){
			if(Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (KeyCode.RightShift)){

				AudioSource.PlayClipAtPoint(rupees_decreasing_sound_clip, Camera.main.transform.position);

				price.GetComponent<SpriteRenderer> ().enabled = false;
				inv.add_Rupee (-10);

				this.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");
				this.transform.parent.gameObject.tag = "Untagged";

				// The rescan comes after the layer and tag change, so the grid graph is rebuilt
				// with the parent's new state.
				Pathfinding.GridGraph gg = AstarPath.active.data.gridGraph;
				AstarPath.active.Scan (gg);

				if(this.gameObject.name == "Tile_BUYABLE_DOOR"){
					GameObject.Find ("Player").GetComponent<RoundManager> ().door2unlocked = true;
				}

				if(this.gameObject.name == "Tile_BUYABLE_DOOR 2"){
					GameObject.Find ("Player").GetComponent<RoundManager> ().door3unlocked = true;
				}

				this.transform.parent.gameObject.SetActive(false);

			}
		}
	}

	void OnTriggerEnter(Collider coll){
		if(coll.tag == "Player"){
			price.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

	void OnTriggerExit(Collider coll){
		if(coll.tag == "Player"){
			price.GetComponent<SpriteRenderer> ().enabled = false;
			price.GetComponent<Rigidbody> ().velocity = new Vector2 (0f, 0f);
			// Resetting the position and movingUp means the next visit starts from home and moves
			// up first.
			price.transform.position = home;
			movingUp = false;
		}
	}
}
