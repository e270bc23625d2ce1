/*
 * When the player enters this trigger, every object tagged "Aquamentas" at that moment is
 * destroyed; ones created later are unaffected.
 */
using UnityEngine;

public class DespawnAquamentas : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")//Despawn all aquamentas
        {
            GameObject[] aquamentas = GameObject.FindGameObjectsWithTag("Aquamentas");
            foreach(GameObject aqua in aquamentas)
            {
                Destroy(aqua);
            }
        }
    }
}
