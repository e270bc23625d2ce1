/*
 * When the player enters this trigger, every object tagged "Goriya" is hidden, with its Goriya
 * script and box collider turned off and velocity zeroed. The objects themselves stay in the
 * scene.
 */
using UnityEngine;

public class DespawnGoriya : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")//Despawn Goriyas
        {
            GameObject[] goriyas = GameObject.FindGameObjectsWithTag("Goriya");
            foreach (GameObject goriya in goriyas)
            {
                goriya.GetComponent<SpriteRenderer>().enabled = false;
                goriya.GetComponent<Goriya>().enabled = false;
                goriya.GetComponent<BoxCollider>().enabled = false;
                goriya.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
    }
}
