/*
 * Throws a boomerang on z. It plays the throw sound and creates a child GameObject on the Weapon
 * layer that carries Boomerang_Path.
 */
using UnityEngine;

public class Boomerang : MonoBehaviour
{

    private GameObject boomerang;
    private Vector3 position;
    private Vector2 direction;
    public Sprite Sprite_up;
    public bool firing;
    public float boomerang_speed = 2f;
    public float boomerang_time = 2f;
    public AudioClip boomerang_sound_clip;
    public AudioClip weapon_collection_sound_clip;
    public AudioClip rupee_collection_sound_clip;
    public AudioClip heart_collection_sound_clip;
    public Inventory inv;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("z") && !firing) {
            AudioSource.PlayClipAtPoint(boomerang_sound_clip, Camera.main.transform.position);
            boomerang = new GameObject("Boomerang");
            boomerang.AddComponent<Boomerang_Path>();
            boomerang.layer = LayerMask.NameToLayer("Weapon");

            boomerang.transform.parent = this.gameObject.transform;
      
            // firing blocks further throws until it is cleared again outside this method.
            firing = true;
            
        }
    }
}
