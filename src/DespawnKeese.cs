/*
 * When the player enters this trigger, every object tagged "Keese" is hidden, with its Keese
 * script and box collider turned off and velocity zeroed. The objects themselves stay in the
 * scene.
 */
using UnityEngine;

public class DespawnKeese : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")//Despawn Keese
        {
            GameObject[] keese = GameObject.FindGameObjectsWithTag("Keese");
            foreach (GameObject k in keese)
            {
                k.GetComponent<SpriteRenderer>().enabled = false;
                k.GetComponent<Keese>().enabled = false;
                k.GetComponent<BoxCollider>().enabled = false;
                k.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
    }
}
