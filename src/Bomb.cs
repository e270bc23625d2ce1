/*
 * Places a bomb next to the player when z is pressed. Each placement spends one bomb from the
 * inventory, and at most one placement happens per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bomb : MonoBehaviour
{
    public Inventory inventory;
    public Transform bomb;
    private GameObject player;
    private float nextStep;
    private float stepTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time > nextStep && Input.GetKeyDown("z") && inventory.return_bombs() > 0) {
            inventory.add_bomb(-1);
            nextStep = Time.time + stepTime;
            // The facing flags come from ArrowKeyMovement, which leaves only one set, so one bomb
            // is placed 0.5 units in that direction.
            if(player.GetComponent<ArrowKeyMovement>().isFacingRight)
            {
                Instantiate(bomb, new Vector3(player.transform.position.x + 0.5f, player.transform.position.y, player.transform.position.z), Quaternion.identity);
                
            }
            if(player.GetComponent<ArrowKeyMovement>().isFacingLeft) {
                Instantiate (bomb, new Vector3(player.transform.position.x - 0.5f, player.transform.position.y, player.transform.position.z), Quaternion.identity);
            }
            if(player.GetComponent<ArrowKeyMovement>().isFacingUp){
                 Instantiate (bomb, new Vector3(player.transform.position.x, player.transform.position.y + 0.5f, player.transform.position.z), Quaternion.identity);
            }
            if(player.GetComponent<ArrowKeyMovement>().isFacingDown) {
                 Instantiate (bomb, new Vector3(player.transform.position.x, player.transform.position.y - 0.5f, player.transform.position.z), Quaternion.identity);
            }

            // When the last bomb is used, the bomb UI image is hidden and the player's Bomb
            // component is disabled, which stops this Update from running on the player.
            if(inventory.return_bombs() == 0) {
                GameObject.Find("Bomb UI").GetComponent<Image>().enabled = false;
                player.GetComponent<Bomb>().enabled = false;
            }
        }
    }
}
