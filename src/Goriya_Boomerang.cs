/*
 * Runs a projectile spawned as a child of a Goriya, which builds its own trigger box, rigidbody
 * and sprite at Start and flies straight in the thrower's facing. Each frame it spins and rebuilds
 * its velocity from its direction and the parent's boomerang_speed. The first wall it touches
 * reverses it and makes it catchable; touching the parent after that clears the parent's firing
 * flag and destroys it, letting the Goriya walk again.
 */
using UnityEngine;
using System.Collections;

public class Goriya_Boomerang : MonoBehaviour
{
    public int direction;//0-up, 1-right, 2-down, 3-left
    private Vector3 trajectory;
    /// <summary>
    /// True on the way out; false after the wall bounce, and only then can the thrower catch it.
    /// </summary>
    public bool harmful = true;

    private BoxCollider boomerang_trigger;
    private Rigidbody boomerang_rigidBody;
    private SpriteRenderer boomerang_renderer;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.tag = "Goriya_Boomerang";

        boomerang_trigger = gameObject.AddComponent<BoxCollider>();
        // Tiny trigger so contacts register near its center.
        boomerang_trigger.size = new Vector3(0.05f, 0.05f, 0);
        boomerang_rigidBody = gameObject.AddComponent<Rigidbody>();
        boomerang_renderer = gameObject.AddComponent<SpriteRenderer>();
        boomerang_renderer.sortingOrder = 1;

        gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        boomerang_rigidBody.useGravity = false;
        boomerang_trigger.isTrigger = true;

        // Direction is copied once at spawn from the parent's moving code.
        direction = gameObject.transform.parent.GetComponent<Goriya>().moving;
        boomerang_renderer.sprite = gameObject.transform.parent.GetComponent<Goriya>().Sprite_up;

        // Starts half a unit ahead of the parent's rigidbody; any code other than 0, 1 or 3 counts
        // as down.
        if (direction == 1)//right
        {
            gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position + new Vector3(0.5f, 0, 0);
        }
        else if (direction == 3)//left
        {
            gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position + new Vector3(-0.5f, 0, 0);
        }
        else if (direction == 0)//up
        {
            gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position + new Vector3(0, 0.5f, 0);
        }
        else //down
        {
            gameObject.transform.position = gameObject.transform.parent.GetComponent<Rigidbody>().position + new Vector3(0, -0.5f, 0);
        }


    }

    // Update is called once per frame
    void Update()
    {
        // 45 degrees per frame, so spin speed depends on frame rate.
        transform.Rotate(0, 0, 45);

        if (direction == 0)
        {
            trajectory = new Vector3(0, 1, 0);
        }
        else if (direction == 1)
        {
            trajectory = new Vector3(1, 0, 0);
        }
        else if (direction == 2)
        {
            trajectory = new Vector3(0, -1, 0);
        }
        else
        {
            trajectory = new Vector3(-1, 0, 0);
        }

        // Rebuilt every frame, so changes to direction or the parent's speed take effect at once.
        boomerang_rigidBody.velocity = gameObject.transform.parent.GetComponent<Goriya>().boomerang_speed * trajectory;

    }

    void OnTriggerEnter(Collider Coll)
    {
        GameObject c = Coll.gameObject;//hit item

        if (c.tag == "wall")
        {
            if (harmful)
            {
                // Reverses: 0 and 2 swap, 1 and 3 swap.
                if (direction == 0)
                {
                    direction = 2;
                }
                else if (direction == 1)
                {
                    direction = 3;
                }
                else if (direction == 2)
                {
                    direction = 0;
                }
                else
                {
                    direction = 1;
                }
                // Later wall contacts are ignored, so it bounces only once.
                harmful = false;
            }
        }
        else if (c.transform.Equals(gameObject.transform.parent) && harmful == false)
        {
            // Lets the parent's Update turn again on its next timeout.
            gameObject.transform.parent.GetComponent<Goriya>().firing = false;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Disables the collider for 0.1 real seconds, then restores it.
    /// </summary>
    IEnumerator Turn_off_Trigger()
    {
        boomerang_trigger.enabled = false;
        yield return new WaitForSecondsRealtime(0.1f);
        boomerang_trigger.enabled = true;
        StopCoroutine("Turn_off_Trigger");
    }
}
