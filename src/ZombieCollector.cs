/*
 * Adds pickups to this object's Inventory on trigger entry: rupee gives 1, blue_rupee gives 5, and
 * heart gives up to 2 life within Health.maxHealth. Each pickup is destroyed and plays its sound.
 * isColliding, cleared every Update, lets only the first enter event between two Updates through.
 */
using UnityEngine;

public class ZombieCollector : MonoBehaviour {

    public AudioClip rupee_collection_sound_clip;
    public AudioClip heart_collection_sound_clip;

	private Inventory inv;

    bool isColliding;

	// Use this for initialization
	void Start () {
		inv = GetComponent<Inventory>();

		if(inv == null)
			Debug.LogWarning("Player has no inventory to store things in!!");
		
	}

	void Update()
	{
        isColliding = false;
	}

	void OnTriggerEnter(Collider Coll){

        if (isColliding)
            return;
        isColliding = true;

		GameObject collide = Coll.gameObject;
		if(collide.tag == "rupee"){
			if(inv != null)
				inv.add_Rupee (1);
			Destroy(collide);
			AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
		}
		if(collide.tag == "blue_rupee"){
			if(inv != null)
				inv.add_Rupee (5);
			Destroy(collide);
			AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
		}
		if(collide.tag == "heart"){
			if(inv != null && inv.return_Life () < gameObject.GetComponent<Health> ().maxHealth){
				// Example with maxHealth 6: life 5 gains 1 and life 4 gains 2, so life never
				// passes the cap, and at 6 the heart is still consumed.
				if(inv.return_Life() == gameObject.GetComponent<Health> ().maxHealth - 1){
					inv.add_Life (1);
				}else{
					inv.add_Life (2);
				}
			}

			Destroy(collide);
			AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
		}

	}

}
