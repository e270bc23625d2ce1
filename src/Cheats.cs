/*
 * Pressing 1 switches a cheat mode on or off. Turning it on saves the Inventory counts, replaces
 * the counter texts with "A", shows the health cheat image and can enable the bomb slot. While it
 * is on, Update raises keys, bombs, rupees and life every frame they fall below their thresholds.
 * Turning it off restores the saved counts, hiding bomb UI if no bombs remain, and gives the
 * counter texts back to their displayer components. Anything gained or spent while cheating is
 * discarded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cheats : MonoBehaviour {

	public Inventory inventory;

	private GameObject rupee_text, key_text, bomb_text, health_text;
	private Image health_image;
	/// <summary>
	/// changed stops a single press that turns cheats off from turning them straight back on in the
	/// second check.
	/// </summary>
	private bool turnedOn, changed;

	private int original_rupees, original_keys, original_bombs, original_life;
	// Use this for initialization
	void Start () {
		// Overwrites any inventory assigned in the inspector with the one on this object.
		inventory = GetComponent<Inventory> ();
		// GameObject.Find only finds active objects, so these UI objects must be active when Start
		// runs.
		health_image = GameObject.Find ("Health_Cheat").GetComponent<Image> ();
		health_text = GameObject.Find ("Health_Text");
		rupee_text = GameObject.Find ("Rupee_Text");
		key_text = GameObject.Find ("Key_Text");
		bomb_text = GameObject.Find ("Bomb_Text");

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("1")) {
			changed = false;
			if(turnedOn){
				ResetValues();
				ResetGUI();
				turnedOn = false;
				changed = true;
			}
			if(!turnedOn && !changed) {
				SetValues();
				SetGUI();
				turnedOn = true;
			}
		}

		if(turnedOn) {
			// Each count below its threshold gets the fixed amount added, for example 10 keys or
			// 1000 rupees, not topped up to the threshold.
			if(inventory.return_keys() < 10 )
				inventory.add_key(10);
			if(inventory.return_bombs() < 10 )
				inventory.add_bomb(10);
			if(inventory.return_Rupees() < 1000)
				inventory.add_Rupee(1000);
			if(inventory.return_Life() < 10)
				inventory.add_Life(10);
		}
	}


	private void SetValues() {
		original_rupees = inventory.return_Rupees ();
		original_keys = inventory.return_keys ();
		original_bombs = inventory.return_bombs ();
		original_life = inventory.return_Life ();
	}

	private void ResetValues() {
		// Each loop counts down by single steps to 0, and life to 1. This ends only if the add
		// call with -1 lowers the count each time.
		while (inventory.return_keys () > 0) 
			inventory.add_key (-1);
		while (inventory.return_bombs () > 0) 
			inventory.add_bomb (-1);
		while (inventory.return_Rupees () > 0) 
			inventory.add_Rupee (-1);
		while (inventory.return_Life () > 1) 
			inventory.add_Life (-1);

		inventory.add_key (original_keys);
		inventory.add_bomb (original_bombs);
		inventory.add_Rupee (original_rupees);
		inventory.add_Life (original_life - 1); /* one point of life is left by the loop above */

		// Hides the bomb slot and disables the Player's Bomb component when the restored bomb
		// count is 0, for example when SetGUI showed the slot for bombs the cheat supplied.
		if (GameObject.Find("Bomb UI").GetComponent<Image>().enabled && 
			inventory.return_bombs () == 0) {
			GameObject.Find("Bomb UI").GetComponent<Image>().enabled = false;
			GameObject.Find("Player").GetComponent<Bomb>().enabled = false;
			GameObject.Find("Bomb In Inventory").GetComponent<Image>().enabled = false;
			GameObject.Find("Bomb Selected").GetComponent<Image>().enabled = false;
		}

	}

	private void SetGUI() {
		// The displayers are disabled so they do not overwrite the "A" texts set below.
		health_text.GetComponent<Health_Displayer> ().enabled = false;
		key_text.GetComponent<KeyDisplayer> ().enabled = false;
		rupee_text.GetComponent<RupeeDisplayer> ().enabled = false;
		bomb_text.GetComponent<BombDisplayer> ().enabled = false;

		bomb_text.GetComponent<Text> ().text = "A";
		rupee_text.GetComponent<Text> ().text = "A";
		key_text.GetComponent<Text> ().text = "A";

		health_text.GetComponent<Text> ().enabled = false;
		health_image.enabled = true;

		GameObject.Find("Bomb In Inventory").GetComponent<Image>().enabled = true;
		// The bomb slot is selected only when neither the boomerang nor the bow slot is showing.
		if (!GameObject.Find("Boomerang UI").GetComponent<Image> ().enabled &&
			 !(GameObject.Find ("Bow UI").GetComponent<Image> ().enabled)) {
			GameObject.Find ("Bomb UI").GetComponent<Image> ().enabled = true;
			GameObject.Find ("Player").GetComponent<Bomb> ().enabled = true;
		}
		
		
	}

	private void ResetGUI() {
		// ResetGUI restores the displayers but leaves the bomb and inventory images as they are;
		// ResetValues handles hiding the bomb UI.
		health_text.GetComponent<Health_Displayer> ().enabled = true;
		key_text.GetComponent<KeyDisplayer> ().enabled = true;
		rupee_text.GetComponent<RupeeDisplayer> ().enabled = true;
		bomb_text.GetComponent<BombDisplayer> ().enabled = true;
		
		health_text.GetComponent<Text> ().enabled = true;
		health_image.enabled = false;
	}


}
