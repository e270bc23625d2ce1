using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the Inventory key count into this object's Text every frame.
/// </summary>
public class KeyDisplayer : MonoBehaviour {

    /// <summary>
    /// Modified version of the Life_Displayer.cs code to have the object edit the text on the
    /// screen to match the number of keys in the Inventory.
    /// </summary>

    public Inventory inventory; // the inventory
    private Text text_component; // the Text component for this specific item
	// Use this for initialization
	void Start () {                
        text_component = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Skips silently when the inventory is unassigned or no Text component exists on this
        // object.
        if(inventory != null && text_component != null)
        {
            text_component.text = inventory.return_keys().ToString();
        }		
	}
}
