using UnityEngine.UI;
using UnityEngine;

public class BombDisplayer : MonoBehaviour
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
        // Either reference may be missing until assigned, so nothing is shown then.
        if(inventory != null && text_component != null) {
        text_component.text = inventory.return_bombs().ToString();
        }
    }
}
