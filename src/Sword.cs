/*
 * Handles the sword attack on the X key. It halts the player, spawns a sword half a unit ahead in
 * the facing direction with the matching animation trigger and rotation, and plays the swing
 * sound. When Inventory's life value is 6 or more, the sword is launched as a projectile and
 * movement resumes at once. Otherwise Destroy_sword removes it and restores movement after 0.2
 * real-time seconds. The firing flag blocks a new swing while it is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sword : MonoBehaviour
{
    public AudioClip projectile_sound_clip;
    public AudioClip sword_sound_clip;
    private Rigidbody rb;
    /// <summary>
    /// Reused on each swing: position holds the Rigidbody position when X is pressed, and direction
    /// holds the unit vector the projectile flies along.
    /// </summary>
    private Vector3 position = new Vector3(0, 0, 0);
    private Vector2 direction = new Vector2(0, 0);
    public Sprite Sprite_up;
    public Sprite Sprite_down;
    public Sprite Sprite_right;
    public Sprite Sprite_left;
    public bool up = false;
    public bool down = false;
    public bool right = false;
    public bool left = false;
    public GameObject sword;
    private GameObject sword_clone;
    public bool firing = false;
    public GameObject sword_explosion;
    /// <summary>
    /// Projectile speed in units per second; with the default 2, a sword fired right gets velocity
    /// (2, 0).
    /// </summary>
    public float sword_speed = 2;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        var animator = GetComponent<Animator>();
        if (Input.GetKeyDown("x") && (firing == false))
        {
            // Movement is disabled and velocity zeroed so the player stands still for the swing.
            GetComponent<ArrowKeyMovement>().enabled = false;
            rb.velocity = new Vector3(0.0f, 0.0f, 0.0f);
            position = rb.position;
            sword_clone = Instantiate(sword, position, Quaternion.identity);
            Rigidbody sword_clone_rbody = sword_clone.GetComponent<Rigidbody>();
            // Facing flags are checked in the order right, left, up; if none is set, the swing
            // goes down. Example: facing left at (10, 4) places the sword at (9.5, 4), rotated
            // 90°, with direction (-1, 0).
            if (GetComponent<ArrowKeyMovement>().isFacingRight == true)
            {
                animator.SetTrigger("Sword_Right");
                right = true;
                left = false;
                down = false;
                up = false;
                direction = new Vector2(1, 0);
                sword_clone.transform.position = position + new Vector3(.5f, 0.0f, 0.0f);
                sword_clone.transform.Rotate(0, 0, 270);
            }
            else if (GetComponent<ArrowKeyMovement>().isFacingLeft == true)
            {
                animator.SetTrigger("Sword_Left");
                left = true;
                right = false;
                down = false;
                up = false;
                direction = new Vector2(-1, 0);
                sword_clone.transform.position = position + new Vector3(-.5f, 0.0f, 0.0f);
                sword_clone.transform.Rotate(0, 0, 90);
            }
            else if (GetComponent<ArrowKeyMovement>().isFacingUp == true)
            {
                animator.SetTrigger("Sword_Up");
                up = true;
                right = false;
                left = false;
                down = false;
                direction = new Vector2(0, 1);
                // The upward swing is the only one that needs no rotation.
                sword_clone.transform.position = position + new Vector3(0.0f, 0.5f, 0.0f);
            }
            else
            {
                animator.SetTrigger("Sword_Down");
                down = true;
                left = false;
                right = false;
                up = false;
                direction = new Vector2(0, -1);
                sword_clone.transform.position = position + new Vector3(0.0f, -.5f, 0.0f);
                sword_clone.transform.Rotate(0, 0, 180);
            }
            AudioSource.PlayClipAtPoint(sword_sound_clip, Camera.main.transform.position);

            // The sword flies only at a life value of 6 or more. firing is not cleared in this
            // branch, so further X presses are ignored while it stays true.
            if (GetComponent<Inventory>().return_Life() >= 6)
            {
                firing = true;
                sword_clone.GetComponent<Animator>().SetBool("firing", firing);
                sword_clone_rbody.velocity = direction * sword_speed;
                AudioSource.PlayClipAtPoint(projectile_sound_clip, Camera.main.transform.position);
                GetComponent<ArrowKeyMovement>().enabled = true;
            }
            else
            {
                StartCoroutine("Destroy_sword");
            }
        }
    }

    /// <summary>
    /// The sword stays visible for the first 0.1 s, then the object named Sword(Clone), the name
    /// Instantiate gives the copy, is destroyed. Another 0.1 s passes before movement and firing
    /// are restored, so a non-firing swing lasts 0.2 s in all.
    /// </summary>
    IEnumerator Destroy_sword()
    {
        yield return new WaitForSecondsRealtime(.1f);
        Destroy(GameObject.Find("Sword(Clone)"));
        yield return new WaitForSecondsRealtime(.1f);
        GetComponent<ArrowKeyMovement>().enabled = true;
        firing = false;
    }
}
