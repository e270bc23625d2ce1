/*
 * Sells one random-looking item from a chest for 10 rupees each time. While the player is inside
 * the trigger, Update bobs the price sprite. A Shift press with enough rupees hides the price,
 * opens the chest and starts BoxAnimation, which flashes item sprites, calls ShowItem to pick the
 * real item by orderNumber, advances orderNumber and sets shown. A second Shift press while shown
 * grants whatever sprite anim ends on and resets the display. Because the grant compares sprites,
 * ShowItem must run before shown becomes true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Purchase : MonoBehaviour {

	public Sprite openChest;
	public Sprite closedChest;

	public Transform blast;

	/// <summary>
	/// Its SpriteRenderer.enabled flag also marks that the chest is ready to buy, and Update tests
	/// it before both bobbing and selling.
	/// </summary>
	private GameObject price;
	/// <summary>
	/// Shows the rolled item; while its renderer is enabled, OnTriggerEnter will not offer the
	/// price again.
	/// </summary>
	private GameObject anim;
	private float bobTime = 0.5f;
	/// <summary>
	/// Time.time at which the next bob reversal is due.
	/// </summary>
	private float nextBob;
	private bool movingUp = false;
	public Inventory inv;

	/// <summary>
	/// Starts at 1 and counts purchases; values 1 to 9 map to a fixed item in ShowItem, and
	/// anything above 9 is picked at random.
	/// </summary>
	private int orderNumber = 1;
	/// <summary>
	/// True only while a rolled item waits for the Shift press that grants it.
	/// </summary>
	private bool shown = false;
	public AudioClip box_selection_sound_clip;
	public AudioClip box_moving_sound_clip;
	public AudioClip cash_register_sound_clip;
	public AudioClip rupees_decreasing_sound_clip;

	public Sprite bow;
	public Sprite boomerang;
	public Sprite healthIncrease;
	public Sprite sword1;
	public Sprite sword2;
	public Sprite sword3;
	public Sprite potion;
	public Sprite bomb;
	public Sprite teddyBear;

	/// <summary>
	/// ogPosition and home are captured in Start and restored after each movement so velocity drift
	/// does not build up; MoveBox reads them again after moving the parent.
	/// </summary>
	private Vector3 ogPosition;
	private Vector3 home;

	// Use this for initialization
	private void Start () {
		// These objects are looked up by name once, so they must exist when the scene starts.
		price = GameObject.Find ("MysteryBoxPrice");
		anim = GameObject.Find ("Animation");
		home = price.transform.position;
		ogPosition = anim.transform.position;
	}
	
	// Update is called once per frame
	private void Update () {

		// Every 0.5 s the vertical velocity flips between +0.5 and -0.5, so the price moves about
		// 0.25 units each way.
		if (price.GetComponent<SpriteRenderer> ().enabled && Time.time > nextBob) {
			nextBob = Time.time + bobTime;
			if (movingUp) {
				price.GetComponent<Rigidbody> ().velocity = new Vector2 (0, -0.5f);
				movingUp = false;
			} else {
				price.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0.5f);
				movingUp = true;
			}
		}
        // With 9 rupees, Shift does nothing here. The grant branch below cannot fire on the same
        // press, because shown only turns true when BoxAnimation ends.
        if (inv.return_Rupees() >= 10 && price.GetComponent<SpriteRenderer>().enabled && (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))) {
            AudioSource.PlayClipAtPoint(rupees_decreasing_sound_clip, Camera.main.transform.position);
            // Stops the bob and puts the price back at home so the next showing starts from the
            // same spot.
            price.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
            price.transform.position = home;
            price.GetComponent<SpriteRenderer> ().enabled = false;
			transform.parent.GetComponent<SpriteRenderer>().sprite = openChest;
            anim.GetComponent<SpriteRenderer>().enabled = true;
            // The rupees are taken before the animation runs, not when the item is granted.
            inv.add_Rupee (-10);
			StartCoroutine ("BoxAnimation");
		}

		// Each test compares the displayed sprite by reference to an inspector sprite; teddyBear
		// has no branch, so it would grant nothing.
		if (shown && (Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (KeyCode.RightShift))) {
			if (anim.GetComponent<SpriteRenderer> ().sprite == sword1) {
				GameObject.Find ("Player").GetComponent<Sword> ().enabled = true;
				GameObject.Find ("Sword1 UI").GetComponent<Image> ().enabled = true;
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == bow) {
				GameObject.Find ("Bow Selector").GetComponent<Image> ().enabled = true;
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == potion) {
				GameObject.Find ("Potion Selector").GetComponent<Image> ().enabled = true;
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == boomerang) {
				GameObject.Find ("Boomerang Selector").GetComponent<Image> ().enabled = true;
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == healthIncrease) {
				// Raises max health by 2, then adds life one point at a time up to the new max;
				// life 3 of max 6 becomes 8 after five add_Life calls.
				GameObject.Find ("Player").GetComponent<Health> ().maxHealth = GameObject.Find ("Player").GetComponent<Health> ().maxHealth + 2;
				while (inv.return_Life () < GameObject.Find ("Player").GetComponent<Health> ().maxHealth) {
					inv.add_Life (1);
				}
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == bomb) {
				inv.add_bomb (4);
			}
			// The higher swords only swap which sword icon is shown.
			if (anim.GetComponent<SpriteRenderer> ().sprite == sword2) {
				GameObject.Find ("Sword1 UI").GetComponent<Image> ().enabled = false;
				GameObject.Find ("Sword2 UI").GetComponent<Image> ().enabled = true;
			}
			if (anim.GetComponent<SpriteRenderer> ().sprite == sword3) {
				GameObject.Find ("Sword2 UI").GetComponent<Image> ().enabled = false;
				GameObject.Find ("Sword3 UI").GetComponent<Image> ().enabled = true;
			}
            AudioSource.PlayClipAtPoint(cash_register_sound_clip, Camera.main.transform.position);
            // Resets anim and closes the chest. This lets OnTriggerEnter show the price again, but
            // only on the player's next entry.
            anim.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
			anim.transform.position = ogPosition;
            anim.GetComponent<SpriteRenderer>().enabled = false;
			transform.parent.GetComponent<SpriteRenderer>().sprite = closedChest;
			shown = false;
		}
	}

    private void OnTriggerEnter(Collider coll)
    {
        // While an item is still on display, entering does not offer a second purchase.
        if (coll.tag == "Player" && !anim.GetComponent<SpriteRenderer>().enabled)
        {
            price.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Player")
        {
            // Resetting movingUp makes the next bob start upward from home.
            price.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            price.transform.position = home;
            price.GetComponent<SpriteRenderer>().enabled = false;
            movingUp = false;
        }
    }

	/// <summary>
	/// Sets the anim sprite for the current orderNumber; for 4 it also starts MoveBox, which runs
	/// up to its first wait before BoxAnimation goes on.
	/// </summary>
	private void ShowItem() {

		if (orderNumber == 1) {
			anim.GetComponent<SpriteRenderer> ().sprite = sword1;
		}
		if (orderNumber == 2) {
			anim.GetComponent<SpriteRenderer> ().sprite = bow;
		}
		if (orderNumber == 3) {
			anim.GetComponent<SpriteRenderer> ().sprite = potion;
		}
		if (orderNumber == 4) {
			anim.GetComponent<SpriteRenderer> ().sprite = teddyBear;
            StartCoroutine("MoveBox");
		}
		if (orderNumber == 5) {
			anim.GetComponent<SpriteRenderer> ().sprite = boomerang;
		}
		if (orderNumber == 6) {
			anim.GetComponent<SpriteRenderer> ().sprite = healthIncrease;
		}
		if (orderNumber == 7) {
			anim.GetComponent<SpriteRenderer> ().sprite = sword2;
		}
		if (orderNumber == 8) {
			anim.GetComponent<SpriteRenderer> ().sprite = bomb;
		}
		if (orderNumber == 9) {
			anim.GetComponent<SpriteRenderer> ().sprite = sword3;
		}
		if (orderNumber > 9) {
			// With int arguments, Random.Range excludes the max, so next is 0, 1 or 2, each
			// equally likely.
			float next = Random.Range (0, 3);
			if (next == 0) {
				anim.GetComponent<SpriteRenderer> ().sprite = healthIncrease;
			} else if (next == 1) {
				anim.GetComponent<SpriteRenderer> ().sprite = potion;
			} else {
				anim.GetComponent<SpriteRenderer> ().sprite = bomb;
			}
		}
	}

    /// <summary>
    /// Sinks the shown item at 0.25 units/s for 5 s (1.25 units), then hides it and closes the
    /// chest. Half a second later it spawns four blasts at parent x offsets 0, -0.5, +0.5 and +1,
    /// and teleports the parent to a fixed spot.
    /// </summary>
    private IEnumerator MoveBox()
    {
        AudioSource.PlayClipAtPoint(box_moving_sound_clip, Camera.main.transform.position);
        anim.GetComponent<Rigidbody>().velocity = new Vector2(0, -0.25f);
        yield return new WaitForSecondsRealtime(5);
        anim.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        anim.transform.position = ogPosition;
        anim.GetComponent<SpriteRenderer>().enabled = false;
        transform.parent.GetComponent<SpriteRenderer>().sprite = closedChest;
        // Together with BoxAnimation skipping shown when orderNumber reaches 5, this keeps the
        // fourth roll from ever being granted.
        shown = false;
        yield return new WaitForSecondsRealtime(0.5f);
        Instantiate(blast, new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z), Quaternion.identity);
        Instantiate(blast, new Vector3(transform.parent.transform.position.x - 0.5f, transform.parent.transform.position.y, transform.parent.transform.position.z), Quaternion.identity);
        Instantiate(blast, new Vector3(transform.parent.transform.position.x + 0.5f, transform.parent.transform.position.y, transform.parent.transform.position.z), Quaternion.identity);
        Instantiate(blast, new Vector3(transform.parent.transform.position.x + 1, transform.parent.transform.position.y, transform.parent.transform.position.z), Quaternion.identity);
        transform.parent.transform.position = new Vector3(7.25f, 52, 0);
        // Positions are captured again so later resets use the values read after the parent is
        // moved.
        home = price.transform.position;
        ogPosition = anim.transform.position;
        StopCoroutine("MoveBox");
    }

    /// <summary>
    /// Raises anim at 0.25 units/s while flashing eight sprites with growing delays, 3.3 s in all
    /// (about 0.825 units of rise), then stops it and reveals the real item.
    /// </summary>
    private IEnumerator BoxAnimation()
    {
        AudioSource.PlayClipAtPoint(box_selection_sound_clip, Camera.main.transform.position);
        anim.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0.25f);
        anim.GetComponent<SpriteRenderer>().sprite = boomerang;
        yield return new WaitForSecondsRealtime (0.3f);
        anim.GetComponent<SpriteRenderer>().sprite = healthIncrease;
        yield return new WaitForSecondsRealtime (0.3f);
        anim.GetComponent<SpriteRenderer>().sprite = sword1;
        yield return new WaitForSecondsRealtime (0.3f);
        anim.GetComponent<SpriteRenderer>().sprite = potion;
        yield return new WaitForSecondsRealtime (0.4f);
        anim.GetComponent<SpriteRenderer>().sprite = sword2;
        yield return new WaitForSecondsRealtime (0.4f);
        anim.GetComponent<SpriteRenderer>().sprite = bow;
        yield return new WaitForSecondsRealtime (0.5f);
        anim.GetComponent<SpriteRenderer>().sprite = sword3;
        yield return new WaitForSecondsRealtime (0.5f);
        anim.GetComponent<SpriteRenderer>().sprite = bomb;
        yield return new WaitForSecondsRealtime (0.6f);
        anim.GetComponent<Rigidbody> ().velocity = new Vector2 (0, 0);
        ShowItem ();
        // The increment follows ShowItem, so the first purchase uses orderNumber 1.
        orderNumber++;
        // When the increment makes orderNumber 5, the roll just shown used 4, the one MoveBox
        // handles.
        if (orderNumber != 5) {
            shown = true;
        }
        StopCoroutine ("BoxAnimation");
    }
}
