/*
 * Two and a half real-time seconds after the player enters, re-enables the renderer, Goriya script
 * and collider of each Goriya-tagged object inside x 32.99–46.01 and y 55.99–64.01.
 * FindGameObjectsWithTag returns only active objects, so deactivated ones are not revived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnGoriya2 : MonoBehaviour {
	private void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			StartCoroutine ("Respawn");
		}
	}

	private IEnumerator Respawn(){
		yield return new WaitForSecondsRealtime (2.5f);
		GameObject[] goriyas = GameObject.FindGameObjectsWithTag ("Goriya");
		foreach (GameObject goriya in goriyas) {
			if (goriya.transform.position.x < 46.01f && goriya.transform.position.x > 32.99f && goriya.transform.position.y < 64.01f) {
				if (goriya.transform.position.y > 55.99f) {
					goriya.GetComponent<SpriteRenderer> ().enabled = true;
					goriya.GetComponent<Goriya> ().enabled = true;
					goriya.GetComponent<BoxCollider> ().enabled = true;
				}
			}

		}
		StopCoroutine ("Respawn");
	}
}
