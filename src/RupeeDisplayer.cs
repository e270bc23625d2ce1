/*
 * Every frame it copies the inventory's rupee count into the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
{
    public Inventory inventory;
    
    private Text text_component;

    void Start()
    {
        this.text_component = this.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // No update happens while either reference is unset, for example when no Inventory is
        // assigned or the object has no Text.
        if (inventory != null && this.text_component != null)
        {
            this.text_component.text = this.inventory.return_Rupees().ToString();
        }
    }
}
