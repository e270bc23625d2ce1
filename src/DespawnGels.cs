/*
 * When the player enters this trigger, every object tagged "Gel" is hidden, with its Gel script
 * and box collider turned off and velocity zeroed. The objects themselves stay in the scene.
 */
using UnityEngine;

public class DespawnGels : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")//Despawn Gels
        {
            GameObject[] gels = GameObject.FindGameObjectsWithTag("Gel");
            foreach (GameObject gel in gels)
            {
                gel.GetComponent<SpriteRenderer>().enabled = false;
                gel.GetComponent<Gel>().enabled = false;
                gel.GetComponent<BoxCollider>().enabled = false;
                gel.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
    }
}
