/*
 * Swaps this object's SpriteRenderer sprite between color1 and color2 every 0.1 seconds of game
 * time, so it flashes between two colors.
 */
using UnityEngine;

public class TriFlash : MonoBehaviour {

	public Sprite color1, color2;
	private float nextStep;
	private float stepTime = 0.1f;

	// Update is called once per frame
	void Update () {

		if(Time.time > nextStep){
			nextStep = Time.time + stepTime;

			if(this.GetComponent<SpriteRenderer> ().sprite == color1){
				this.GetComponent<SpriteRenderer> ().sprite = color2;
			}

			else{this.GetComponent<SpriteRenderer> ().sprite = color1;}
		}
	}
}
