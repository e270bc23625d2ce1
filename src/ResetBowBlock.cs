/*
 * On player entry, pans the camera 16 units right and carries the player along, then resets the
 * bow block. OnTriggerEnter disables the player's collider and movement and fixes dest. While move
 * is true, Update starts ShiftCameraR every frame, and each run lerps the camera by the growing
 * fraction i. ShiftPlayerR moves the player at 4 units/s for 0.66 s (2.64 units), waits 2 s,
 * restores control and resets the block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResetBowBlock : MonoBehaviour {
	private GameObject cam;
	private GameObject player;
	private Vector3 dest;
	private bool move = false;
	private float i = 0;
	private float rate = 0.045f;

	// Use this for initialization
	private void Start () {
		cam = GameObject.Find ("Main Camera");
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	private void Update () {
		if (move) {
			StartCoroutine ("ShiftCameraR");
		}
	}

	private void OnTriggerEnter(Collider other){  
		if (other.tag == "Player") {
			dest = new Vector3 (cam.transform.position.x + 16.0f, cam.transform.position.y, cam.transform.position.z);
			move = true;
			player.GetComponent<Collider> ().enabled = false;
			player.GetComponent<ArrowKeyMovement> ().enabled = false;
			player.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
			StartCoroutine ("ShiftPlayerR");
		}
	}


	private IEnumerator ShiftCameraR(){
		if (i < 1) {
			i += Time.deltaTime * rate;
			cam.transform.position = Vector3.Lerp (cam.transform.position, dest, i);
			yield return null;
		}
	}
		
	private IEnumerator ShiftPlayerR(){
		player.GetComponent<Rigidbody> ().velocity = new Vector2 (4, 0);
		yield return new WaitForSecondsRealtime (0.66f);
		player.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
		yield return new WaitForSecondsRealtime (2);
		GameObject.Find ("Tile_BOW_PUSHABLE_BLOCK").GetComponent<Pushed> ().ResetBlock ();
		player.GetComponent<Collider> ().enabled = true;
		player.GetComponent<ArrowKeyMovement> ().enabled = true;
		move = false;
		i = 0;
		StopCoroutine ("ShiftCameraR");
		StopCoroutine ("ShiftPlayerR");
		// Snapping to dest finishes the pan however far the lerp got.
		cam.transform.position = dest;
	}

}
