/*
 * While play is true, plays roar_sound_clip at the camera, at most once every 10.6 seconds.
 */
using UnityEngine;

public class BossRoar : MonoBehaviour {

	public AudioClip roar_sound_clip;
	private float stepTime = 10.6F;
	private float nextStep; 
	public bool play;

	void LateUpdate () {
		if (Time.time > nextStep && play) {
			nextStep = Time.time + stepTime;
			AudioSource.PlayClipAtPoint(roar_sound_clip,
			                            Camera.main.transform.position);
		}
	}
}
