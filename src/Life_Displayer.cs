using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the inventory life count as "Life: N".
/// </summary>
public class Life_Displayer : MonoBehaviour {

    /// <summary>
    /// This method, called every frame, checks the amount of Lives associated with the Inventory
    /// object and uses the Life_Ticker Text component associated with the GameObject to change
    /// the Text value to match the Inventory amount.
    /// </summary>

    public Inventory inventory; // the Inventory this modified text stays synchronized to
    private Text text_component; // the Text component that displays the lives

	// Use this for initialization
	void Start () {
        // get Text component
        text_component = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Skips silently when the inventory or Text reference is missing.
        if(inventory != null && text_component != null)
        {
            text_component.text = "Life: " + inventory.return_Life().ToString();
        }		
	}

}
