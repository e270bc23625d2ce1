/*
 * On a Z key press, spends one rupee and fires a bow projectile. The projectile is a new
 * GameObject with a trigger collider, a gravity-free Rigidbody, Wall_Hit and a sprite. Its
 * direction, sprite, collider shape and animator trigger come from the ArrowKeyMovement facing
 * flags, which are checked as right, left, up, then down as the fallback. The public
 * up/down/right/left flags record the last direction fired.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bow : MonoBehaviour {

	public float bow_speed = 2F;
	public AudioClip fired_sound_clip;
	/// <summary>
	/// Minimum number of seconds between shots.
	/// </summary>
	private float fireTime = 1F;
	/// <summary>
	/// Starts at 0, so the first shot is allowed at once.
	/// </summary>
	private float nextFire; 

	private GameObject bow;
	private Rigidbody rb;
	private Vector3 position;
	private Vector2 direction;

	public Sprite Sprite_up, Sprite_down, Sprite_right, Sprite_left;

	public bool up, down, right, left;

	public Inventory inventory;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		Animator animator = GetComponent<Animator>();
		
		// Example: a shot at Time.time 3.2 sets nextFire to 4.2, and Z presses before then are
		// ignored. A shot needs at least 1 rupee.
		if (Input.GetKeyDown ("z") && inventory.return_Rupees() > 0 && Time.time > nextFire) {
			nextFire = Time.time + fireTime;
			inventory.add_Rupee(-1);
			
			AudioSource.PlayClipAtPoint (fired_sound_clip, Camera.main.transform.position);
			
			// Uses the Rigidbody cached in Start, so this object must have one.
			position = rb.position;
			bow = new GameObject ("bow");
			bow.tag = "Bow";
			
			BoxCollider bow_trigger = bow.AddComponent<BoxCollider> ();
			Rigidbody bow_rb = bow.AddComponent<Rigidbody>();
			bow.AddComponent<Wall_Hit>();
			SpriteRenderer renderer = bow.AddComponent<SpriteRenderer>();
			// Puts the projectile on the layer named Weapon.
			bow.layer = LayerMask.NameToLayer("Weapon");
			
			renderer.GetComponent<Renderer>().sortingOrder = 1;
			
			bow_rb.useGravity = false;

			// Keeps the arrow sprite aligned with its travel direction.
			bow_rb.freezeRotation = true;
			
			
			bow_trigger.isTrigger = true;
			
			/* add collider and set rigidbody velocity for bow depending on where we are
			 * also set the sprite of the bow and set the coresponding boolean */
			if (GetComponent<ArrowKeyMovement> ().isFacingRight) {
				animator.SetTrigger ("Sword_Right");
				right = true; up = down = left = false;
				direction = new Vector2(1, 0);
				bow.transform.position = position + new Vector3(0.5F, 0, 0);
				
				
				// Horizontal shots get a 1 by 0.25 collider; vertical shots use the transposed
				// 0.25 by 1.
				bow_trigger.size = new Vector3(1F, 0.25F, 0);
				renderer.sprite = Sprite_right;
				
			} else if (GetComponent<ArrowKeyMovement> ().isFacingLeft) {
				left = true; up = down = right = false;
				animator.SetTrigger("Sword_Left");
				direction = new Vector2(-1, 0);
				bow.transform.position = position + new Vector3(-0.5F, 0, 0);
				
				bow_trigger.size = new Vector3(1F, 0.25F, 0);
				renderer.sprite = Sprite_left;
			} else if (GetComponent<ArrowKeyMovement> ().isFacingUp) {
				up = true; right = down = left = false;
				animator.SetTrigger("Sword_Up");
				direction = new Vector2(0, 1);
				bow.transform.position = position + new Vector3(0, 0.5F, 0); 
				
				bow_trigger.size = new Vector3(0.25F, 1F, 0);
				renderer.sprite = Sprite_up;
			} else {
				animator.SetTrigger("Sword_Down");
				down = true; up = right = left = false;
				direction = new Vector2(0, -1);
				bow.transform.position = position + new Vector3(0, -0.5F, 0); 
				
				bow_trigger.size = new Vector3(0.25F, 1F, 0);
				renderer.sprite = Sprite_down;
			}
			
			// The Vector2 is widened to a Vector3 with z 0, so the projectile moves in the XY
			// plane at bow_speed.
			bow_rb.velocity = direction * bow_speed;
		} 
	}

}
