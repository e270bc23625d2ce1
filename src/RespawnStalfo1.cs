/*
 * Two and a half real-time seconds after the player enters, re-enables the renderer, MoveRandomly
 * and collider of each Stalfo-tagged object inside x 32.99–46.01 and y 11.99–20.01.
 * FindGameObjectsWithTag returns only active objects, so deactivated ones are not revived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnStalfo1 : MonoBehaviour {
	private void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			StartCoroutine ("Respawn");
		}
	}

	private IEnumerator Respawn(){
		yield return new WaitForSecondsRealtime (2.5f);
		GameObject[] stalfos = GameObject.FindGameObjectsWithTag ("Stalfo");
		foreach (GameObject stalfo in stalfos) {
			if (stalfo.transform.position.x < 46.01f && stalfo.transform.position.x > 32.99f && stalfo.transform.position.y < 20.01f) {
				if (stalfo.transform.position.y > 11.99f) {
					stalfo.GetComponent<SpriteRenderer> ().enabled = true;
					stalfo.GetComponent<MoveRandomly> ().enabled = true;
					stalfo.GetComponent<BoxCollider> ().enabled = true;
				}
			}

		}
		StopCoroutine ("Respawn");
	}
}
