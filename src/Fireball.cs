/*
 * Builds a projectile entirely in code. Start adds a sprite, a gravity-free Rigidbody and a
 * trigger box, and sets its scale, tag and layer. Update flips the tint between its starting
 * colour and blue and drives the velocity from trajectory and the parent's fireball_speed. The
 * projectile is destroyed on touching a wall or the Player.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    private SpriteRenderer fireball_renderer;
    private Rigidbody fireball_rb;
    private BoxCollider fireball_trigger;
    private Color originalColor;
    private float timer;
    public Vector3 trajectory = new Vector3(0,0,0);
    private float change_color = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.localScale = new Vector3(0.075f, 0.075f, 0);
        gameObject.tag = "Fireball";
        fireball_renderer = gameObject.AddComponent<SpriteRenderer>();
        // The object must already be parented to something with an Aquamentas component, because
        // both the sprite here and the speed in Update are read from it.
        fireball_renderer.sprite = gameObject.transform.parent.GetComponent<Aquamentas>().fireball_sprite;
        fireball_renderer.sortingOrder = 1;
        fireball_rb = gameObject.AddComponent<Rigidbody>();
        fireball_rb.useGravity = false;
        fireball_rb.freezeRotation = true;
        fireball_trigger = gameObject.AddComponent<BoxCollider>();
        fireball_trigger.isTrigger = true;
        // The size is in local units, so after the 0.075 scale the box is about 0.09 units wide.
        fireball_trigger.size = new Vector3(1.2f, 1.2f, 0);
        gameObject.layer = LayerMask.NameToLayer("Balls");

        originalColor = fireball_renderer.color;
    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;

        // The timer is reset to 0 rather than reduced, so the tint flips roughly every 0.1 s plus
        // one frame.
        if(timer > change_color)
        {
            if(fireball_renderer.color == originalColor)
            {
                fireball_renderer.color = Color.blue;
            }
            else
            {
                fireball_renderer.color = originalColor;
            }

            timer = 0;
        }

        // Set every frame, so the speed follows the parent's current fireball_speed and overrides
        // any other change to velocity.
        fireball_rb.velocity = trajectory * gameObject.transform.parent.GetComponent<Aquamentas>().fireball_speed;
    }

    private void OnTriggerEnter(Collider coll)
    {
        GameObject obj = coll.gameObject;
        if (obj.tag == "wall" || obj.tag == "Player")
        {
            Destroy(gameObject);
        }
    }

}
