using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Potion : MonoBehaviour
{

    public Inventory inv;

    void Update()
    {

        // The check uses the Player's maximum health, but the loop below uses the one on this
        // object, so both need a Health.
        if (Input.GetKeyDown("z") && inv.return_Life() < GameObject.Find("Player").GetComponent<Health>().maxHealth)
        {
            while (inv.return_Life() < gameObject.GetComponent<Health>().maxHealth)
            {
                inv.add_Life(1);
            }
            GameObject.Find("Potion Selector").GetComponent<Image>().enabled = false;
            GameObject.Find("Potion UI").GetComponent<Image>().enabled = false;
            // Disabling this component makes the potion single-use.
            gameObject.GetComponent<Potion>().enabled = false;

        }
    }
}
