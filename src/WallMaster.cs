/*
 * Drives a hand enemy created under a Spawn_WallMaster. Start builds its physics and rotates the
 * sprite by the spawner's direction code, 0 to 7. While the hand is neither moving nor frozen,
 * Update picks a cell count and direction for the current step and starts move_cell, which moves
 * the body for one real-time second per cell. After three steps the hand destroys itself and bumps
 * num_masters on the spawners under its grandparent. Bow, sword and blast hits cost health, flash
 * the hand and push it back, and a boomerang freezes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallMaster : MonoBehaviour {

	private BoxCollider wallmaster_trigger;
	private BoxCollider wallmaster_collider;
	private Rigidbody wallmaster_rigidBody;
	/// <summary>
	/// Copied from the parent spawner in Start; it selects both the sprite rotation and the
	/// three-step path in Update.
	/// </summary>
	public int wallmaster_direction;
	/// <summary>
	/// Path index: steps 0 and 2 move one cell, step 1 moves three cells, move_cell increments it,
	/// and reaching 3 ends the hand.
	/// </summary>
	public int step;
	/// <summary>
	/// True while a move_cell run is active, so Update does not start a second one.
	/// </summary>
	public bool moving;
	/// <summary>
	/// Movement code read by move_cell: 0 is up (+y), 1 right (+x), 2 down (-y), 3 left (-x).
	/// </summary>
	public int direction;
	public int cells;
	/// <summary>
	/// Set by a boomerang hit and cleared by Freeze after 4 s; while set, Update starts no new
	/// step.
	/// </summary>
	public bool frozen;
	private Color originalColor;

	public Vector3 trajectory = new Vector3(0f, 0f, 0f);
	public float speed = 1f;

	/// <summary>
	/// Real seconds per cell, so at speed 1 each cell covers about one world unit.
	/// </summary>
	private float time_per_cell = 1f;

	public int health = 4;

	// Use this for initialization
	void Start () {

		gameObject.tag = "WallMaster";
		gameObject.transform.localScale = new Vector3 (6f, 6f, 0f);
		// The first box stays a trigger for hits; the second is a small solid box that is enabled
		// only during Push_Back.
		wallmaster_trigger = gameObject.AddComponent<BoxCollider> ();
		wallmaster_collider = gameObject.AddComponent<BoxCollider> ();
		wallmaster_rigidBody = gameObject.AddComponent<Rigidbody> ();

		// Not kinematic, since a kinematic body ignores velocity: the hand moves by the velocity
		// that move_cell and Push_Back set, with gravity off.
		wallmaster_rigidBody.isKinematic = false;
		wallmaster_trigger.isTrigger = true;
		wallmaster_rigidBody.freezeRotation = true;
		wallmaster_collider.isTrigger = false;
		wallmaster_rigidBody.useGravity = false;

		wallmaster_collider.size = new Vector3 (0.5f, 0.5f, 0f);
		wallmaster_collider.enabled = false;

		gameObject.layer = LayerMask.NameToLayer ("WallMaster");

		// Requires a parent holding Spawn_WallMaster; codes 5 and 7 match no rotation branch and
		// keep the original orientation.
		wallmaster_direction = gameObject.transform.parent.GetComponent<Spawn_WallMaster> ().wallmaster_direction;

		if(wallmaster_direction == 0 || wallmaster_direction == 2){
			transform.Rotate (0f, 0f, 270f);
		}

		if(wallmaster_direction == 4 || wallmaster_direction == 6){
			transform.Rotate (0f, 0f, 180f);
		}

		if(wallmaster_direction == 1 || wallmaster_direction == 3){
			transform.Rotate (0f, 0f, 90f);
		}

		// Cached so Flash can restore the tint after blinking black.
		originalColor = GetComponent<SpriteRenderer> ().material.color;
	}

	// Update is called once per frame
	void Update () {
		if (!this.moving && !this.frozen) {

			// Example for code 0: step 0 moves 1 cell down, step 1 moves 3 cells right and step 2
			// moves 1 cell up, so the net displacement is 3 cells right.
			if(wallmaster_direction == 0){

				if(step == 0){
					cells = 1;
					direction = 2;
				}

				else if(step == 1){
					cells = 3;
					direction = 1;
				}

				else if(step == 2){
					cells = 1;
					direction = 0;
				}
			}

			else if(wallmaster_direction == 1){
				if(step == 0){
					cells = 1;
					direction = 2;
				}

				else if(step == 1){
					cells = 3;
					direction = 3;
				}

				else if(step == 2){
					cells = 1;
					direction = 0;
				}
			}

			else if(wallmaster_direction == 2){
				if(step == 0){
					cells = 1;
					direction = 0;
				}

				else if(step == 1){
					cells = 3;
					direction = 1;
				}

				else if(step == 2){
					cells = 1;
					direction = 2;
				}
			}

			else if(wallmaster_direction == 3){
				if(step == 0){
					cells = 1;
					direction = 0;
				}

				else if(step == 1){
					cells = 3;
					direction = 3;
				}

				else if(step == 2){
					cells = 1;
					direction = 2;
				}
			}

			else if(wallmaster_direction == 4){
				if(step == 0){
					cells = 1;
					direction = 1;
				}

				else if(step == 1){
					cells = 3;
					direction = 0;
				}

				else if(step == 2){
					cells = 1;
					direction = 3;
				}
			}

			else if(wallmaster_direction == 5){
				if(step == 0){
					cells = 1;
					direction = 1;
				}

				else if(step == 1){
					cells = 3;
					direction = 2;
				}

				else if(step == 2){
					cells = 1;
					direction = 3;
				}
			}

			else if(wallmaster_direction == 6){
				if(step == 0){
					cells = 1;
					direction = 3;
				}

				else if(step == 1){
					cells = 3;
					direction = 0;
				}

				else if(step == 2){
					cells = 1;
					direction = 1;
				}
			}

			else if(wallmaster_direction == 7){
				if(step == 0){
					cells = 1;
					direction = 3;
				}

				else if(step == 1){
					cells = 3;
					direction = 2;
				}

				else if(step == 2){
					cells = 1;
					direction = 1;
				}
			}

			// StartCoroutine runs move_cell up to its first yield at once, setting moving, so only
			// one run starts per step.
			StartCoroutine ("move_cell");

		}

	}

	IEnumerator move_cell(){
		this.moving = true;

		if(direction == 0){
			this.trajectory = new Vector3 (0f, 1f, 0f);
		}else if(direction == 1){
			this.trajectory = new Vector3 (1f, 0f, 0f);
		}else if(direction == 2){
			this.trajectory = new Vector3 (0f, -1f, 0f);
		}else if(direction == 3){
			this.trajectory = new Vector3 (-1f, 0f, 0f);
		}

		// The velocity is set once and held for the whole step; the loop below only waits and
		// never repositions the body.
		wallmaster_rigidBody.velocity = trajectory*speed;

		for (int x = 0; x < this.cells; x++) {
			yield return new WaitForSecondsRealtime (this.time_per_cell);

			// After the second cell of the three-cell step, each Spawn_WallMaster found under the
			// grandparent has spawning turned off.
			if(this.step == 1 && x == 1){
				Component[] spawnsWallmastersScripts = gameObject.transform.parent.parent.GetComponentsInChildren(typeof(Spawn_WallMaster));

				foreach(Spawn_WallMaster sp in spawnsWallmastersScripts){
					sp.spawning = false;
				}
			}
		}

		this.step++;

		// After the third step the hand is removed and each spawner under the grandparent gets
		// num_masters incremented.
		if(this.step == 3){
			Destroy (gameObject);

			Component[] spawnsWallmastersScripts = gameObject.transform.parent.parent.GetComponentsInChildren(typeof(Spawn_WallMaster));

			foreach(Spawn_WallMaster sp in spawnsWallmastersScripts){
				sp.num_masters++;
			}
				
		}
			
		this.moving = false;

		StopCoroutine ("move_cell");
	}

	void OnTriggerEnter(Collider Coll){
		GameObject collide = Coll.gameObject;

		// Bow, Sword and blast are handled alike: each hit costs one health point, so 4 hits at
		// the default health, then the hand either dies and stops the spawners or flashes and is
		// pushed back.
		if(collide.tag == "Bow"){
			health--;

			if(health <= 0){
				Destroy (gameObject);

				Component[] spawnsWallmastersScripts = gameObject.transform.parent.parent.GetComponentsInChildren(typeof(Spawn_WallMaster));

				foreach(Spawn_WallMaster sp in spawnsWallmastersScripts){
					sp.spawning = false;
				}
			}else{
				StartCoroutine ("Flash");
				StartCoroutine ("Push_Back");
			}
		}

		else if(collide.tag == "Sword"){
			health--;

			if(health <= 0){
				Destroy (gameObject);

				Component[] spawnsWallmastersScripts = gameObject.transform.parent.parent.GetComponentsInChildren(typeof(Spawn_WallMaster));

				foreach(Spawn_WallMaster sp in spawnsWallmastersScripts){
					sp.spawning = false;
				}
			}else{
				StartCoroutine ("Flash");
				StartCoroutine ("Push_Back");
			}
		}

		else if(collide.tag == "Boomerang"){
			// A boomerang does no damage; frozen blocks new steps, and Freeze zeroes the velocity.
			this.frozen = true;
			StartCoroutine ("Freeze");
		}

		else if(collide.tag == "blast"){
			health--;

			if(health <= 0){
				Destroy (gameObject);

				Component[] spawnsWallmastersScripts = gameObject.transform.parent.parent.GetComponentsInChildren(typeof(Spawn_WallMaster));

				foreach(Spawn_WallMaster sp in spawnsWallmastersScripts){
					sp.spawning = false;
				}
			}else{
				StartCoroutine ("Flash");
				StartCoroutine ("Push_Back");
			}
		}
	}

	IEnumerator Flash(){
		GetComponent<SpriteRenderer> ().material.color = Color.black;
		yield return new WaitForSecondsRealtime (0.05f);
		GetComponent<SpriteRenderer> ().material.color = originalColor;
		yield return new WaitForSecondsRealtime (0.05f);
		GetComponent<SpriteRenderer> ().material.color = Color.black;
		yield return new WaitForSecondsRealtime (0.05f);
		GetComponent<SpriteRenderer> ().material.color = originalColor;
		yield return new WaitForSecondsRealtime (0.05f);
		GetComponent<SpriteRenderer> ().material.color = Color.black;

		GetComponent<SpriteRenderer> ().material.color = originalColor;

		StopCoroutine ("Flash");
	}

	/// <summary>
	/// The push follows the player's Sword or Bow facing flags, checked in the order right, left,
	/// down, up; if none is set, new_direction stays zero and the hand stops.
	/// </summary>
	IEnumerator Push_Back(){
		Vector3 new_direction = new Vector3 (0f, 0f, 0f);

		if(GameObject.Find("Player").GetComponent<Sword>().right == true || GameObject.Find("Player").GetComponent<Bow>().right == true){
			new_direction = new Vector3 (1f, 0f, 0f);
		}
		else if(GameObject.Find("Player").GetComponent<Sword>().left == true || GameObject.Find("Player").GetComponent<Bow>().left == true){
			new_direction = new Vector3 (-1f, 0f, 0f);
		}
		else if(GameObject.Find("Player").GetComponent<Sword>().down == true || GameObject.Find("Player").GetComponent<Bow>().down == true){
			new_direction = new Vector3 (0f, -1f, 0f);
		}
		else if(GameObject.Find("Player").GetComponent<Sword>().up == true || GameObject.Find("Player").GetComponent<Bow>().up == true){
			new_direction = new Vector3 (0f, 1f, 0f);
		}

		// Three times normal speed, for example 3 units/s at speed 1.
		wallmaster_rigidBody.velocity = new_direction*speed*3f;

		// During the push the solid collider is on and the hand sits on the Enemies layer; both
		// revert, and the velocity is zeroed, after 10 real seconds.
		this.wallmaster_collider.enabled = true;
		gameObject.layer = LayerMask.NameToLayer ("Enemies");

		yield return new WaitForSecondsRealtime (10f);

		wallmaster_rigidBody.velocity = new Vector3 (0f, 0f, 0f);

		gameObject.layer = LayerMask.NameToLayer ("WallMaster");
		this.wallmaster_collider.enabled = false;

		StopCoroutine ("Push_Back");
	}

	IEnumerator Freeze(){
		wallmaster_rigidBody.velocity = new Vector3 (0f, 0f, 0f);

		// This is a real-time wait, so the freeze lasts 4 s whatever Time.timeScale is.
		yield return new WaitForSecondsRealtime (4f);

		this.frozen = false;

		StopCoroutine ("Freeze");
	}
}
