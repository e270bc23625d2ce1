/*
 * Runs a thrown boomerang that gets its sprite, sounds, inventory, speed and flight time from the
 * parent's Boomerang component. Start spawns it beside the parent in the direction the parent's
 * ArrowKeyMovement faces. Update spins it and, once boomerang_time has passed, steers it back
 * toward the parent. OnTriggerEnter turns it back on enemies and walls, removes it when it touches
 * the Player, and collects rupees, bombs, keys and hearts it passes through into that shared
 * Inventory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boomerang_Path : MonoBehaviour {

	/// <summary>
	/// Unit direction of travel; Update multiplies it by boomerang_speed every frame, so changing
	/// it changes the path.
	/// </summary>
	private Vector3 trajectory;
	private BoxCollider boomerang_trigger;
	private Rigidbody boomerang_rigidBody;
	private SpriteRenderer boomerang_renderer;
	/// <summary>
	/// Once true it is never cleared here, so a returning boomerang cannot go back to flying
	/// outward.
	/// </summary>
	public bool following;
	/// <summary>
	/// Seconds since launch while flying out, reset to 0 when the return starts.
	/// </summary>
	private float timer;
	private AudioClip weapon_collection_sound_clip;
	private AudioClip rupee_collection_sound_clip;
	private AudioClip heart_collection_sound_clip;
	
	

	private Inventory inv;
	// Use this for initialization
	void Start () {
		gameObject.tag = "Boomerang";
		// With the scale set below, the 0.05 trigger size becomes 0.05 * 7 = 0.35 units on each
		// side.
		boomerang_trigger = gameObject.AddComponent<BoxCollider> ();
		boomerang_trigger.size = new Vector3 (0.05F, 0.05F, 0);
		boomerang_rigidBody = gameObject.AddComponent<Rigidbody> ();
		boomerang_renderer = gameObject.AddComponent<SpriteRenderer>();
		// This returns the SpriteRenderer added just above; order 1 draws it over sprites at order
		// 0 on the same sorting layer.
		boomerang_renderer.GetComponent<Renderer>().sortingOrder = 1;
		
		
		gameObject.transform.localScale = new Vector3 (7, 7, 0);

		// Without gravity, only the velocity set here and in Update moves the body.
		boomerang_rigidBody.useGravity = false;
		boomerang_trigger.isTrigger = true;

		boomerang_renderer.sprite = gameObject.transform.parent
			.GetComponent<Boomerang> ().Sprite_up;
		rupee_collection_sound_clip = gameObject.transform.parent.GetComponent<Boomerang>().rupee_collection_sound_clip;
		heart_collection_sound_clip = gameObject.transform.parent.GetComponent<Boomerang>().heart_collection_sound_clip;
		weapon_collection_sound_clip = gameObject.transform.parent.GetComponent<Boomerang>().weapon_collection_sound_clip;

		inv = gameObject.transform.parent.GetComponent<Boomerang> ().inv;

		
		// Facing flags are checked as up, down, left; right is the fallback when none of them is
		// set. The spawn offset is not symmetric: 0.5 above the parent but 1.5 below it.
		if (gameObject.transform.parent.GetComponent<ArrowKeyMovement>().isFacingUp) {
			gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody> ().position + new Vector3 (0, 0.5F, 0);
			trajectory = new Vector3 (0, 1, 0);
		} else if(gameObject.transform.parent.GetComponent<ArrowKeyMovement>().isFacingDown) {
			gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position+
				new Vector3(0, -1.5F, 0);
			trajectory = new Vector3(0, -1, 0);
		} else if(gameObject.transform.parent.GetComponent<ArrowKeyMovement>().isFacingLeft) {
			gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position+
				new Vector3(-1, 0, 0);
			trajectory = new Vector3(-1, 0, 0);
		} else {
			gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position+
				new Vector3(1, 0, 0);
			trajectory = new Vector3(1, 0, 0);
		}

		// Update sets the same velocity again every frame, so this only covers the time before the
		// first Update.
		boomerang_rigidBody.velocity = 
			gameObject.transform.parent.GetComponent<Boomerang> ().boomerang_speed * trajectory;


	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// A fixed 45 degrees per frame, so the spin speed depends on the frame rate.
		transform.Rotate (0, 0, 45F);
		
		// Example: with boomerang_time 0.5, the frame that pushes timer past 0.5 starts the
		// return.
		if(!following) {
			/* go forward until timer runs out*/

			if (timer > gameObject.transform.parent.GetComponent<Boomerang> ().boomerang_time) {
				following = true;
				timer = 0;
			}
			 
		} else {
			// Normalising keeps the speed at boomerang_speed however far away the parent is. If
			// the positions coincide the direction becomes zero and the boomerang stops.
			trajectory = (gameObject.transform.parent.position - transform.position).normalized;
		}

		
		boomerang_rigidBody.velocity = gameObject.transform.parent.GetComponent<Boomerang> ().boomerang_speed * trajectory;
	}

	void OnTriggerEnter(Collider Coll)
	{
		GameObject other = Coll.gameObject;
		
		// Hitting these sets it returning and skips every pickup check below.
		if (other.tag == "Stalfo" || other.tag == "wall" || 
			other.tag == "locked_door" || other.tag == "Keese" ||
			other.tag == "Gel" || other.tag == "Goriya") {
			following = true;

			return;
		} else if (other.tag == "Player") {
			Destroy (gameObject);
			// Uses the Boomerang on the object that was hit, not on the parent.
			other.GetComponent<Boomerang>().firing = false;
		} 
		
		// The pickup branches run only when nothing above returned. The item is destroyed and the
		// sound plays even when inv is null, so the pickup is then lost without being counted.
		if (other.tag == "rupee") {
			if(inv != null)
			    inv.add_Rupee (1);
			
			Destroy (other);
			
			AudioSource.PlayClipAtPoint (rupee_collection_sound_clip, Camera.main.transform.position);
		} else if (other.tag == "blue_rupee") {
			if(inv != null)
			    inv.add_Rupee (5);
			
			Destroy (other);
			
			AudioSource.PlayClipAtPoint (rupee_collection_sound_clip, Camera.main.transform.position);
		} else if (other.tag == "bomb") {
			Destroy (other);
			
			AudioSource.PlayClipAtPoint (weapon_collection_sound_clip, Camera.main.transform.position);
			if(inv != null)
			    inv.add_bomb(4);
		} else if (other.tag == "key") {
			
			if(inv != null)
			    inv.add_key (1);
			
			Destroy (other);
			
			// Keys use the heart sound clip.
			AudioSource.PlayClipAtPoint (heart_collection_sound_clip, Camera.main.transform.position);
		} else if (other.tag == "heart") {
			if(inv != null) {
				if(SceneManager.GetActiveScene().name == "SurvivalMode") {
					// Hearts restore 2 life, capped at max: at max minus 1 only 1 is added, at max
					// nothing. Survival mode takes its cap from Health, other scenes from
					// Collector.
					if (inv.return_Life() 
						< GameObject.Find("Player").GetComponent<Health>().maxHealth) {
						if( inv.return_Life() == GameObject.Find("Player").GetComponent<Health>().maxHealth - 1 ) {
							inv.add_Life(1);
						} else {
							inv.add_Life(2);
						}
					}
				} else {
					if (inv.return_Life () < GameObject.Find ("Player").GetComponent<Collector> ().maxHealth) {
					
						if (inv.return_Life () == GameObject.Find (
						"Player").GetComponent<Collector> ().maxHealth - 1) {
							inv.add_Life (1);
						} else {
							inv.add_Life (2);
						}
					}
				}
			}
			
			// The heart is consumed even when life is already at the cap.
			Destroy (other);
			
			AudioSource.PlayClipAtPoint (heart_collection_sound_clip, Camera.main.transform.position);
		}
	}
}
