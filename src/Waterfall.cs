/*
 * Moves a waterfall piece down at 16 units/s and sends it back to a fixed home position once it
 * drops below y = -9.4.
 */
using UnityEngine;

public class Waterfall : MonoBehaviour {

	private Rigidbody rb;
	private Vector3 home;

	// Use this for initialization
	void Start () {
		rb = gameObject.GetComponent<Rigidbody> ();
		rb.velocity = new Vector2 (0f, -16f);
		home = new Vector3 (-2.57f, -5.8f, 0f);
	}

	// Update is called once per frame
	void Update () {

		if(gameObject.transform.position.y < -9.4){
			gameObject.transform.position = home;
		}

		// Wave 2 moves 2 units up whenever its height exactly equals Wave 1's, which keeps the
		// pieces apart.
		if(gameObject.name == "Wave 2"){
			if(gameObject.transform.position.y == GameObject.Find ("Wave 1").transform.position.y){
				gameObject.transform.position = new Vector3 (-2.57f, gameObject.transform.position.y + 2f, 0f);
			}
		}
	}
}
