using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the current life count into a UI Text every frame.
/// </summary>
public class Health_Displayer : MonoBehaviour
{
    public Inventory inventory;
    Text text_component;
    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Either reference may be missing, for example if the inspector is left unset. The text
        // then keeps its last value.
        if (inventory != null && text_component != null)
        {
            text_component.text = inventory.return_Life().ToString();
        }
    }
}
