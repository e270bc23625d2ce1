/*
 * Toggles a cheat mode with the 1 key on the object holding the Inventory. Turning it on saves the
 * current rupees, bombs and life, swaps the normal counters for fixed text and the Health_Cheat
 * image, and may enable bombs. While the mode is on, Update tops each value up whenever it falls
 * below its threshold. Turning it off drains the inventory back to the saved amounts and restores
 * the normal displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieCheats : MonoBehaviour {

	public Inventory inventory;
	private GameObject rupee_text;
	private GameObject bomb_text;
	private GameObject health_text;

	private Image health_image;

	private bool turnedOn;

	private int original_rupees;
	private int original_bombs;
	private int original_life;

	private bool changed;

	// Use this for initialization
	void Start () {
		inventory = GetComponent<Inventory> ();
		health_image = GameObject.Find ("Health_Cheat").GetComponent<Image> ();
		health_text = GameObject.Find ("Health_Text");
		rupee_text = GameObject.Find ("Rupee_Text");
		bomb_text = GameObject.Find ("Bomb_Text");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("1")){
			// changed records that this press already turned the mode off, so the second check
			// does not switch it straight back on in the same frame.
			changed = false;

			if(turnedOn){
				ResetValues ();
				ResetGUI ();
				turnedOn = false;
				this.changed = true;
			}

			if(turnedOn == false && this.changed == false){
				SetValues ();
				SetGUI ();
				turnedOn = true;
			}
		}

		if(turnedOn){
			// Each top-up adds the full amount, so 9 bombs become 19, and values can sit well
			// above the thresholds.
			if(inventory.return_bombs() < 10)
				inventory.add_bomb (10);

			if(inventory.return_Rupees() < 1000)
				inventory.add_Rupee (1000);

			if(inventory.return_Life () < 10)
				inventory.add_Life (10);
		}
	}

	void SetValues(){
		original_rupees = inventory.return_Rupees ();
		original_bombs = inventory.return_bombs ();
		original_life = inventory.return_Life ();
	}

	void ResetValues(){
		// Values are lowered one unit at a time through the add methods. Life stops at 1 and then
		// gains original_life - 1, so for example a saved life of 6 ends at 6.
		while(inventory.return_bombs () > 0){
			inventory.add_bomb (-1);
		}

		while(inventory.return_Rupees() > 0){
			inventory.add_Rupee (-1);
		}

		while(inventory.return_Life() > 1){
			inventory.add_Life (-1);
		}
		inventory.add_bomb (original_bombs);
		inventory.add_Rupee (original_rupees);
		inventory.add_Life (original_life - 1);

		// With no bombs after restoring, the bomb UI, the selector and the player's Bomb component
		// are switched off.
		if(inventory.return_bombs () == 0){
			GameObject.Find ("Bomb UI").GetComponent<Image> ().enabled = false;
			GameObject.Find ("Player").GetComponent<Bomb> ().enabled = false;
			GameObject.Find ("Bomb Selector").GetComponent<Image> ().enabled = false;
		}
	}

	void SetGUI(){
		health_text.GetComponent<Health_Displayer> ().enabled = false;
		rupee_text.GetComponent<RupeeDisplayer> ().enabled = false;
		bomb_text.GetComponent<BombDisplayer> ().enabled = false;

		bomb_text.GetComponent<Text> ().text = "A";
		rupee_text.GetComponent<Text> ().text = "A";
		health_text.GetComponent<Text> ().enabled = false;

		health_image.enabled = true;

		GameObject.Find ("Bomb Selector").GetComponent<Image> ().enabled = true;

		// The bomb slot and the Bomb component are enabled only when none of the Boomerang, Bow or
		// Potion UI images is showing.
		if(GameObject.Find ("Boomerang UI").GetComponent<Image> ().enabled != true && GameObject.Find ("Bow UI").GetComponent<Image> ().enabled != true && GameObject.Find ("Potion UI").GetComponent<Image> ().enabled != true){
			GameObject.Find ("Bomb UI").GetComponent<Image> ().enabled = true;
			GameObject.Find ("Player").GetComponent<Bomb> ().enabled = true;
		}
	}

	void ResetGUI(){
		health_text.GetComponent<Health_Displayer> ().enabled = true;
		rupee_text.GetComponent<RupeeDisplayer> ().enabled = true;
		bomb_text.GetComponent<BombDisplayer> ().enabled = true;
		health_text.GetComponent<Text> ().enabled = true;
		health_image.enabled = false;
	}
}
