/*
 * When the player enters this trigger, every object tagged "Stalfo" is hidden, with its
 * MoveRandomly script and box collider turned off and velocity zeroed. The objects themselves stay
 * in the scene.
 */
using UnityEngine;

public class DespawnStalfos : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")//Despawn Stalfos
        {
            GameObject[] stalfos = GameObject.FindGameObjectsWithTag("Stalfo");
            foreach (GameObject stalfo in stalfos)
            {
                stalfo.GetComponent<SpriteRenderer>().enabled = false;
                stalfo.GetComponent<MoveRandomly>().enabled = false;
                stalfo.GetComponent<BoxCollider>().enabled = false;
                stalfo.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
    }
}
