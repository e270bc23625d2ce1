/*
 * Runs an enemy that walks in one of four grid directions and turns to a new random one when its
 * path timer runs out or it touches a wall or block. Every so often it stops to throw a boomerang
 * instead of turning. Update reads the shared `moving` code to send one animator trigger per
 * direction change, and compares `timer` with `path_time` to decide when to turn or throw. `boom`
 * counts direction changes; when it hits a multiple of `time_to_boomerang`, the Goriya halts and
 * spawns a child Goriya_Boomerang, which reads `moving` and clears `firing` when it comes back.
 * Weapon hits cost health, flash and knock back, or freeze it; at zero health Die drops a random
 * item and, for the last Goriya in either of two room areas, a one-time reward.
 */
using UnityEngine;
using System.Collections;

public class Goriya : MonoBehaviour
{
    /// <summary>
    /// Units per second; change_direction scales the unit direction by this, and Push_Back doubles
    /// it.
    /// </summary>
    public float movement_speed = 4.0f;
    /// <summary>
    /// Each child boomerang reads this every frame, so changing it also changes boomerangs already
    /// in flight.
    /// </summary>
    public float boomerang_speed = 4.0f;
    /// <summary>
    /// Seconds of walking before Update either turns or, if a throw is due, throws.
    /// </summary>
    public float path_time = 10.0f;
    /// <summary>
    /// Counts direction changes since the last throw; boomerang resets it to 1.
    /// </summary>
    private int boom = 1;

    /// <summary>
    /// Throw period in direction changes: with 5, boom goes 2, 3, 4, 5 over four turns and the
    /// throw comes when boom % 5 == 0. A value of 0 makes the int modulo throw
    /// DivideByZeroException.
    /// </summary>
    public int time_to_boomerang = 5;

    public AudioClip damaged_sound_clip;
    public AudioClip death_sound_clip;

    /// <summary>
    /// Prefabs Die may spawn; the key is only for the last Goriya in the second room area.
    /// </summary>
    public Transform rupee;
    public Transform bomb;
    public Transform heart;
    public Transform key;
    private Rigidbody rb;
    /// <summary>
    /// Three hits from Bow, Sword or blast reach zero.
    /// </summary>
    private int health = 3;
    private float timer;
    /// <summary>
    /// Facing code shared with Goriya_Boomerang: 0 up, 1 right, 2 down, 3 left; set only by
    /// change_direction.
    /// </summary>
    public int moving;
    /// <summary>
    /// True from a throw until the boomerang returns to this Goriya; while true Update does not
    /// turn on timeout.
    /// </summary>
    public bool firing;
    public Sprite Sprite_up;

    /// <summary>
    /// Cached at Start so Flash can restore the tint.
    /// </summary>
    private Color originalColor;
    /// <summary>
    /// Set by a boomerang hit and cleared by Freeze after 4 seconds; while set, Update neither
    /// walks nor throws.
    /// </summary>
    private bool frozen;

    private Animator anim;
    /// <summary>
    /// Remembers the last direction trigger so each one is sent once per change rather than every
    /// frame.
    /// </summary>
    private string last_trigger = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        originalColor = GetComponent<SpriteRenderer>().material.color;
        anim = GetComponent<Animator>();
        anim.SetBool("Moving", true);
        // The first turn already raises boom to 2 and zeroes timer.
        change_direction();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (moving == 0)
        {
            if (last_trigger != "Up")
            {
                last_trigger = "Up";
                anim.SetTrigger("Up");
            }
        }
        else if (moving == 1)
        {
            if (last_trigger != "Right")
            {
                last_trigger = "Right";
                anim.SetTrigger("Right");
            }
        }
        else if (moving == 2)
        {
            if (last_trigger != "Down")
            {
                last_trigger = "Down";
                anim.SetTrigger("Down");
            }
        }
        else if (moving == 3)
        {
            if (last_trigger != "Left")
            {
                last_trigger = "Left";
                anim.SetTrigger("Left");
            }
        }
        // While walking, the Moving trigger is set again every frame.
        if (timer <= path_time && frozen == false)//move like a goriya
        {
            anim.SetTrigger("Moving");
        }
        else if (timer > path_time && frozen == false)//fire
        {
            // Not due yet: turn, unless a boomerang is out; then the Goriya stands still with
            // timer growing until firing clears, and turns on the next frame.
            if(boom % time_to_boomerang != 0)
            {
                if (firing == false)
                {
                    change_direction();
                }
            }
            else
            {
                boom = 1;//reset boomerang counter
                firing = true;
                // boomerang zeroes velocity and timer, so the Goriya stays put while its boomerang
                // flies.
                boomerang();
            }
        }
    }

    private void change_direction()
    {
        Vector3 new_direction = new Vector3(0, 0, 0);//clear current direction
        // Snaps to whole units before turning so the path stays on grid lines; z is kept.
        rb.position = new Vector3(Mathf.Round(rb.position.x), Mathf.Round(rb.position.y), rb.position.z);//round to 1

        // Four bands of width 1: rand -1.5 gives left, -0.3 right, 0.4 up, 1.7 down.
        float rand = Random.Range(-2.0f, 2.0f);//options: -2 to 2
        if (rand < 0)
        {
            if (rand < -1)//left- 25%
            {
                new_direction = new Vector3(-1, 0, 0);
                moving = 3;
            }
            else//right- 25%
            {
                new_direction = new Vector3(1, 0, 0);
                moving = 1;
            }
        }
        else
        {
            if (rand > 1)//down-25%
            {
                new_direction = new Vector3(0, -1, 0);
                moving = 2;
            }
            else//up-25%
            {
                new_direction = new Vector3(0, 1, 0);
                moving = 0;
            }
        }

        rb.velocity = new_direction * movement_speed;
        // Every turn, including wall bumps and unfreezing, counts toward the next throw and
        // restarts the walk timer.
        boom += 1;
        timer = 0.0f;
    }

    void OnTriggerEnter(Collider Coll)
    {
        GameObject c = Coll.gameObject;//hit item

        // Separate from the damage checks below, so a wall contact never skips them.
        if (c.tag == "wall" || c.tag == "block")//change direction
        {
            change_direction();
        }

        if (c.tag == "Bow")//damaged
        {
            health -= 1;
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);

            if (health <= 0)
            {
                Die();//die
            }
            else
            {
                // Started by name so the StopCoroutine calls inside use the same name.
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
        else if (c.tag == "Sword")//damaged with sword
        {
            health -= 1;
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);

            if (health <= 0)
            {
                Die();//die
            }
            else
            {
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
        else if (c.tag == "Boomerang")//frozen by boomerang
        {
            // A second boomerang hit starts another Freeze alongside the first.
            frozen = true;
            StartCoroutine("Freeze");
        }
        else if (c.tag == "blast")//damaged with blast
        {
            health -= 1;
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);

            if (health <= 0)
            {
                Die();//die
            }
            else
            {
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
    }

    /// <summary>
    /// Two black blinks 0.05 s apart in unscaled time, ending on the original color.
    /// </summary>
    IEnumerator Flash()
    {
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        GetComponent<SpriteRenderer>().material.color = originalColor;
        StopCoroutine("Flash");
    }

    IEnumerator Push_Back()
    {
        Vector3 direction = new Vector3(0, 0, 0);

        // Knockback only when the Goriya is moving toward a player facing it, read from the
        // Player's Sword and Bow flags; for example moving 3 (left) with the player facing right
        // pushes it right. Otherwise direction stays zero and the Goriya just stops.
        if (moving == 3 && (GameObject.Find("Player").GetComponent<Sword>().right || GameObject.Find("Player").GetComponent<Bow>().right))
        {//moving-left, player facing right
            direction = new Vector3(1, 0, 0);
        }
        else if (moving == 1 && (GameObject.Find("Player").GetComponent<Sword>().left || GameObject.Find("Player").GetComponent<Bow>().left))
        {//moving-right, player facing left
            direction = new Vector3(-1, 0, 0);
        }
        else if (moving == 0 && (GameObject.Find("Player").GetComponent<Sword>().down || GameObject.Find("Player").GetComponent<Bow>().down))
        {//moving-up, player facing down
            direction = new Vector3(0, -1, 0);
        }
        else if (moving == 2 && (GameObject.Find("Player").GetComponent<Sword>().up || GameObject.Find("Player").GetComponent<Bow>().up))
        {//moving-down, player facing up
            direction = new Vector3(0, 1, 0);
        }
        // Twice walk speed for 4 real seconds, then still; a turn from Update in the meantime
        // replaces this velocity.
        rb.velocity = direction * movement_speed * 2;
        yield return new WaitForSecondsRealtime(4.0f);
        rb.velocity = new Vector3(0, 0, 0);
        StopCoroutine("Push_Back");
    }

    private void boomerang()
    {
        rb.velocity = new Vector3(0, 0, 0);
        // Made a child because the boomerang finds its thrower, speed and sprite through its
        // parent.
        GameObject Goriya_Boomerang_Object = new GameObject("Goriya_Boomerang");//spawn boomerang
        Goriya_Boomerang_Object.transform.parent = gameObject.transform;
        Goriya_Boomerang_Object.AddComponent<Goriya_Boomerang>();
        timer = 0.0f;
    }

    private void Die()
    {
        //sound
        AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);

        //drop item- rand 0-9
        float rand = Random.Range(0, 10);
        // Random.Range(0, 10) on ints gives 0 to 9: 0–1 heart, 2–3 rupee, 4–5 bomb, 6–9 nothing.
        if (rand < 2)//20% heart
        {
            Instantiate(heart, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if (rand > 1 && rand < 4)//20% rupee
        {
            Instantiate(rupee, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if (rand > 3 && rand < 6)//20% bomb
        {
            Instantiate(bomb, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }

        // Switched off here, so a Goriya that dies in the same frame counts only Goriya still on.
        enabled = false;
        GameObject[] goriyas = GameObject.FindGameObjectsWithTag("Goriya");
        bool in_room = false;
        int num = 0;
        // First room area: x between 48.99 and 62.01, y between 33.99 and 42.01, counted only if
        // this Goriya is inside.
        if(transform.position.x <62.01f && transform.position.x > 48.99f && transform.position.y < 42.01f && transform.position.y >33.99f )
        {
            in_room = true;
            for(int i = 0; i < goriyas.Length; i++)
            {
                // Counts itself plus every still-enabled Goriya in the area, so num == 1 means
                // this one is the last.
                if((goriyas[i] == gameObject || goriyas[i].GetComponent<Goriya>().enabled) && goriyas[i].transform.position.x < 62.01f && goriyas[i].transform.position.x > 48.99f && goriyas[i].transform.position.y < 42.01f && goriyas[i].transform.position.y > 33.99f)
                {
                    num += 1;
                }
            }
        }
        if(num == 1)
        {
            if(in_room == true)
            {
                // Key34's flag makes the boomerang pickup appear only once.
                if(GameObject.Find("Tile_DOOR_LEFT_BOSS").GetComponent<Key34>().spawnedBoomerang == false)
                {
                    GameObject.Find("Boomerang Pickup").GetComponent<SpriteRenderer>().enabled = true;
                    GameObject.Find("Boomerang Pickup").GetComponent<BoxCollider>().enabled = true;
                    GameObject.Find("Tile_DOOR_LEFT_BOSS").GetComponent<Key34>().spawnedBoomerang = true;
                }
            }
        }
        else
        {
            // Second room area is checked only when the first did not find this Goriya to be the
            // last there.
            in_room = false;
            num = 0;
            if (transform.position.x < 46.01f && transform.position.x > 32.99f && transform.position.y < 64.01f && transform.position.y > 55.99f)
            {
                in_room = true;
                for (int i = 0; i < goriyas.Length; i++)
                {
                    if ((goriyas[i] == gameObject || goriyas[i].GetComponent<Goriya>().enabled) && goriyas[i].transform.position.x < 46.01f && goriyas[i].transform.position.x > 32.99f && goriyas[i].transform.position.y < 64.01f && goriyas[i].transform.position.y > 55.99f)
                    {
                        num += 1;
                    }
                }
            }
            if (num == 1)
            {
                if (in_room == true)
                {
                    // Key25's flag keeps the key from dropping twice.
                    if (GameObject.Find("Tile_WALL_(2,5)").GetComponent<Key25>().keyDropped25 == false)
                    {
                        Instantiate(key, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
                        GameObject.Find("Tile_WALL_(2,5)").GetComponent<Key25>().keyDropped25 = true;

                    }
                }
            }
        }
        Destroy(gameObject);
    }

    private IEnumerator Freeze()
    {
        rb.velocity = new Vector3(0, 0, 0);
        yield return new WaitForSecondsRealtime(4.0f);
        // Resumes with a new random direction, which also counts toward the next throw.
        change_direction();
        frozen = false;
        StopCoroutine("Freeze");
    }
}
