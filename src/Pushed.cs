/*
 * Slides a block one tile away from the player on first touch. OnTriggerEnter picks the axis on
 * which the player is farther off and starts one Shift coroutine. That coroutine lets physics move
 * the block at 1.5 units/s for 0.66 s, then freezes it and stores home as start plus one unit;
 * from then on Update pins the block to home each frame. The block with the name checked in Start
 * also opens a door, but it will not move while any Gel-tagged object exists. ResetBlock puts the
 * block back at start and allows another push.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pushed : MonoBehaviour {

	public bool spawned = false;
	public AudioClip secret_discovered_sound_clip;
	public AudioClip unlock_door_sound_clip;
	/// <summary>
	/// Set after a push finishes; it blocks further pushes and makes Update snap the block to home.
	/// </summary>
	private bool moved = false;
	private bool door_block = false;

	private Vector3 home;
	private Vector3 start;

	// Use this for initialization
	private void Start () { 
		if (name == "Tile_OLD_MAN_PUSHABLE_BLOCK") {
			door_block = true;
		}
		// Start position is taken once; every home and ResetBlock is measured from it.
		start = transform.position;
	}
	
	// Update is called once per frame
	private void Update () {
		// The push travels 1.5 × 0.66 = 0.99 units, and snapping to home makes it exactly one
		// tile. Resetting rotation keeps physics from tilting the block.
		if (moved) {
			transform.position = home;
		}
	    transform.rotation = Quaternion.identity;
	}

	private void OnTriggerEnter(Collider other){
		if (other.tag == "Player" && !moved) {
			GameObject[] gels = GameObject.FindGameObjectsWithTag ("Gel");
			// Only the door block waits for all Gel-tagged objects to be gone; other blocks ignore
			// them.
			if (!(gels.Length > 0 && door_block)) {
				// The block moves away from the player. With the block at (5,5) and the player at
				// (6,5.2), |dx|=1 beats |dy|=0.2 and 5<6, so it goes left. Equal distances start
				// nothing.
				if (Mathf.Abs (transform.position.x - other.transform.position.x) > Mathf.Abs (transform.position.y - other.transform.position.y)) {
					if (transform.position.x < other.transform.position.x) { 
						StartCoroutine ("ShiftBlockLeft");
					} else {
						StartCoroutine ("ShiftBlockRight");
					}
				} else if (Mathf.Abs (transform.position.x - other.transform.position.x) < Mathf.Abs (transform.position.y - other.transform.position.y)) {  
					if (transform.position.y < other.transform.position.y) {
						StartCoroutine ("ShiftBlockDown");
					} else {
						StartCoroutine ("ShiftBlockUp");
					}
				}
			}
		}
	}

	private IEnumerator ShiftBlockRight(){
		// isKinematic is off only while moving, so the velocity takes effect, and it is restored
		// afterward so the block stays put.
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (1.5f, 0);
		yield return new WaitForSecondsRealtime (0.66f);
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		AudioSource.PlayClipAtPoint (secret_discovered_sound_clip, Camera.main.transform.position);
		moved = true;
		// home is start plus one unit, not the current position, so small physics error is
		// discarded.
		home = new Vector3 (start.x + 1f, start.y, start.z);
		if (door_block) {
			GameObject door = GameObject.Find ("Tile_SECRET_MAN_DOOR");
			door.SetActive (false);
			AudioSource.PlayClipAtPoint (unlock_door_sound_clip, Camera.main.transform.position);
		}
	}

	private IEnumerator ShiftBlockLeft(){
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (-1.5f, 0);
		yield return new WaitForSecondsRealtime (0.66f);
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		AudioSource.PlayClipAtPoint (secret_discovered_sound_clip, Camera.main.transform.position);
		moved = true;
		home = new Vector3 (start.x - 1f, start.y, start.z);
		if (door_block) {
			GameObject door = GameObject.Find ("Tile_SECRET_MAN_DOOR");
			door.SetActive (false);
			AudioSource.PlayClipAtPoint (unlock_door_sound_clip, Camera.main.transform.position);
		}
	}

	private IEnumerator ShiftBlockUp(){
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 1.5f);
		yield return new WaitForSecondsRealtime (0.66f);
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		AudioSource.PlayClipAtPoint (secret_discovered_sound_clip, Camera.main.transform.position);
		moved = true;
		home = new Vector3 (start.x, start.y + 1f, start.z);
		if (door_block) {
			GameObject door = GameObject.Find ("Tile_SECRET_MAN_DOOR");
			door.SetActive (false);
			AudioSource.PlayClipAtPoint (unlock_door_sound_clip, Camera.main.transform.position);
		}
	}


	private IEnumerator ShiftBlockDown(){
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, -1.5f);
		yield return new WaitForSecondsRealtime (0.66f);
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		AudioSource.PlayClipAtPoint (secret_discovered_sound_clip, Camera.main.transform.position);
		moved = true;
		home = new Vector3 (start.x, start.y - 1f, start.z);
		if (door_block) {
			GameObject door = GameObject.Find ("Tile_SECRET_MAN_DOOR");
			door.SetActive (false);
			AudioSource.PlayClipAtPoint (unlock_door_sound_clip, Camera.main.transform.position);
		}
	}

	/// <summary>
	/// Clears moved so Update stops snapping to home and a new push is possible; home itself is
	/// left stale until the next push.
	/// </summary>
	public void ResetBlock(){
		gameObject.transform.position = start;
		moved = false;
	}
}
