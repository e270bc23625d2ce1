/*
 * When the player enters, resets the old man room. It clears the burn flag on the door's
 * OldManRoom component and hides the four fires, the old man and objects "Letter 1" through
 * "Letter 30", all looked up by name.
 */
using UnityEngine;

public class ResetOldManRoom : MonoBehaviour {
	private void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			GameObject.Find ("Tile_DOOR_RIGHT_OMR").GetComponent<OldManRoom> ().burn = false;
            GameObject.Find("Fire2 Right").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Fire1 Right").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Fire1 Left").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Fire2 Left").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Old Man").GetComponent<SpriteRenderer>().enabled = false;
            for (int i = 1; i < 31; ++i) {
				string letter = "Letter " + i;
                GameObject.Find(letter).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}
}
