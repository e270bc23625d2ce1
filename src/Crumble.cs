/*
 * When an object tagged "blast" enters its trigger, it reveals the hole tiles, moves "Hole Jam 1"
 * to the DoorJams layer, then stops this wall colliding and reacting again.
 */
using UnityEngine;

public class Crumble : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "blast")
        {
            GameObject.Find("Hole Jam 1").layer = LayerMask.NameToLayer("DoorJams");
            GameObject.Find("Tile_HOLE_1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("Tile_HOLE_1.5").GetComponent<SpriteRenderer>().enabled = true;
            gameObject.GetComponent<Rigidbody>().detectCollisions = false;
            gameObject.GetComponent<Crumble>().enabled = false;
        }
    }
}
