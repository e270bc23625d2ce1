/*
 * Drives a wandering enemy that moves along one axis at a fixed speed and picks a new, different
 * direction every path_time seconds or when it touches a wall or block. Hits tagged Bow, Sword or
 * blast cost one of four health points, with a flash and a possible knockback, and a Boomerang
 * freezes it for four seconds. On death it may drop a heart or rupee and, if it was the last
 * enabled Stalfo in one of three rooms, drops that room's key once. The moving_* flags record the
 * current direction for Push_Back, and frozen keeps Update from turning the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveRandomly : MonoBehaviour
{

    public AudioClip destroyed_sound_clip;
    public AudioClip damaged_sound_clip;
    public float movement_speed = 4f;
    /// <summary>
    /// Seconds between timed turns; timer counts up to it and change_direction resets timer to 0.
    /// </summary>
    public float path_time = 10f;
    public Transform rupee;
    public Transform blue_rupee;
    public Transform heart;
    public Transform key;

    /// <summary>
    /// Starts at zero, so the first pick made in Start always differs from it and the loop ends on
    /// the first try.
    /// </summary>
    private Vector3 old_direction = new Vector3(0f, 0f, 0f);
    private Rigidbody rb;
    /// <summary>
    /// Four damaging hits kill: the first three flash and push back, the fourth calls Die.
    /// </summary>
    private int health = 4;
    private float timer;

    /// <summary>
    /// After each change_direction exactly one of these four flags is true; Push_Back reads them to
    /// choose the knockback direction.
    /// </summary>
    public bool moving_left;
    public bool moving_right;
    public bool moving_up;
    public bool moving_down;

    /// <summary>
    /// Set by a Boomerang hit and cleared by Freeze; while true, Update makes no timed turns.
    /// </summary>
    bool frozen;

    /// <summary>
    /// Captured in Start so Flash can restore the sprite after tinting it black.
    /// </summary>
    Color originalColor;


    // Start is called before the first frame update
    void Start()
    {
        // rb must be set before change_direction, which writes its position and velocity.
        rb = GetComponent<Rigidbody>();
        change_direction();
        originalColor = GetComponent<SpriteRenderer>().material.color;
    }

    // Update is called once per frame
    void Update()
    {

        // Counts scaled game time; once it passes path_time a turn happens, and change_direction
        // sets it back to 0.
        timer += Time.deltaTime;
        if (timer > path_time && frozen == false)
        {
            change_direction();
        }

    }

    void change_direction()
    {
        Vector3 newDirection = old_direction;
        // Rounds x and y to whole units before turning, so the enemy travels along integer grid
        // lines; z is kept.
        rb.position = new Vector3(Mathf.Round(rb.position.x), Mathf.Round(rb.position.y), rb.position.z);
        // val is drawn from [-2, 2] and split into four equal bands: below -1 left, -1 up to 0
        // right, above 1 down, 0 to 1 up (0.4 gives up). The loop repeats until the pick differs
        // from the last direction, so the enemy never keeps going the same way.
        while (newDirection == old_direction)
        {
            float val = Random.Range(-2f, 2f);
            if (val < 0)
            {
                if (val < -1f)
                {
                    newDirection = new Vector3(-1f, 0f, 0f);
                    moving_left = true;
                    moving_right = false;
                    moving_down = false;
                    moving_up = false;
                }
                else
                {
                    newDirection = new Vector3(1f, 0f, 0f);
                    moving_left = false;
                    moving_right = true;
                    moving_down = false;
                    moving_up = false;
                }
            }
            else if (val > 1f)
            {
                newDirection = new Vector3(0f, -1f, 0f);
                moving_left = false;
                moving_right = false;
                moving_down = true;
                moving_up = false;
            }
            else
            {
                newDirection = new Vector3(0f, 1f, 0f);
                moving_left = false;
                moving_right = false;
                moving_down = false;
                moving_up = true;
            }
        }
        // Speed is applied here once; the Rigidbody keeps this velocity until another turn,
        // Push_Back or Freeze changes it.
        rb.velocity = newDirection * movement_speed;
        old_direction = newDirection;
        timer = 0;
    }


    void OnTriggerEnter(Collider Coll)
    {
        GameObject collider = Coll.gameObject;

        // Touching a wall or block forces a turn, which also restarts the timed-turn countdown.
        if (collider.tag == "wall" || collider.tag == "block")
        {
            change_direction();
        }

        if (collider.tag == "Bow")
        {
            // Bow, Sword and blast hits are handled the same way: one health lost, Die at 0,
            // otherwise sound, flash and knockback.
            health -= 1;
            if (health <= 0)
            {
                Die();
            }
            else
            {
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
        else if (collider.tag == "Sword")
        {
            health -= 1;
            if (health <= 0)
            {
                Die();
            }
            else
            {
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
        else if (collider.tag == "blast")
        {
            health -= 1;
            if (health <= 0)
            {
                Die();
            }
            else
            {
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                StartCoroutine("Flash");
                StartCoroutine("Push_Back");
            }
        }
        else if (collider.tag == "Boomerang")
        {
            // Stops timed turns at once; Freeze clears the flag after its four-second wait.
            frozen = true;
            StartCoroutine("Freeze");
        }
    }

    void Die()
    {
        AudioSource.PlayClipAtPoint(destroyed_sound_clip, Camera.main.transform.position);
        // Both bounds are ints, so this yields a whole number from 0 to 9: 0–1 drop a heart, 2–3 a
        // rupee, 4 a blue rupee, and 5–9 nothing.
        float num = Random.Range(0, 10);
        if (num < 2)
        {
            Instantiate(heart, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if (num > 1 && num < 4)
        {
            Instantiate(rupee, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if (num == 4)
        {
            Instantiate(blue_rupee, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }

        // The dying enemy still has the tag while this runs, so it is counted below; a count of 1
        // means it is the last one in the room. It is switched off here, so one that dies in the
        // same frame counts only the others still on.
        enabled = false;
        GameObject[] stalfos = GameObject.FindGameObjectsWithTag("Stalfo");

        // Each branch tests one room rectangle with a 0.01 margin, here x in (48.99, 61.01) and y
        // in (0.99, 9.01), and counts only Stalfos inside that same rectangle.
        if (transform.position.x < 61.01f && transform.position.x > 48.99f && transform.position.y < 9.01f && transform.position.y > .99f)
        {
            int enemiesLeft = 0;
            foreach (GameObject stalfo in stalfos)
            {
                if ((stalfo == gameObject || stalfo.GetComponent<MoveRandomly>().enabled) && stalfo.transform.position.x < 61.01f && stalfo.transform.position.x > 48.99f && stalfo.transform.position.y < 9.01f && stalfo.transform.position.y > .99f)
                {
                    enemiesLeft++;
                }
            }
            if (enemiesLeft == 1)
            {
                // The flag on the room's door tile makes the key drop once; it is set right after
                // the key is created.
                if (GameObject.Find("Tile_DOOR_RIGHT_(3,0)").GetComponent<Key30>().keyDropped30 == false)
                {
                    Instantiate(key, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
                    GameObject.Find("Tile_DOOR_RIGHT_(3,0)").GetComponent<Key30>().keyDropped30 = true;
                }
            }
        }
        else if (transform.position.x < 46.01f && transform.position.x > 32.99f && transform.position.y < 31.01f && transform.position.y > 22.99f)
        {
            int enemiesLeft = 0;
            foreach (GameObject stalfo in stalfos)
            {
                if ((stalfo == gameObject || stalfo.GetComponent<MoveRandomly>().enabled) && stalfo.transform.position.x < 46.01f && stalfo.transform.position.x > 32.99f && stalfo.transform.position.y < 31.01f && stalfo.transform.position.y > 22.99f)
                {
                    enemiesLeft++;
                }
            }
            if (enemiesLeft == 1)
            {
                if (GameObject.Find("Tile_HOLE_1").GetComponent<Key22>().keyDropped22 == false)
                {
                    Instantiate(key, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
                    GameObject.Find("Tile_HOLE_1").GetComponent<Key22>().keyDropped22 = true;
                }
            }
        }
        else if (transform.position.x < 46.01f && transform.position.x > 32.99f && transform.position.y < 53.01f && transform.position.y > 44.99f)
        {
            int enemiesLeft = 0;
            foreach (GameObject stalfo in stalfos)
            {
                if ((stalfo == gameObject || stalfo.GetComponent<MoveRandomly>().enabled) && stalfo.transform.position.x < 46.01f && stalfo.transform.position.x > 32.99f && stalfo.transform.position.y < 53.01f && stalfo.transform.position.y > 44.99f)
                {
                    enemiesLeft++;
                }
            }
            if (enemiesLeft == 1)
            {
                if (GameObject.Find("Tile_DOOR_TOP_(2,4)").GetComponent<Key24>().keyDropped24 == false)
                {
                    Instantiate(key, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
                    GameObject.Find("Tile_DOOR_TOP_(2,4)").GetComponent<Key24>().keyDropped24 = true;
                }
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Alternates black and the original color in 0.05-second real-time steps and ends on the
    /// original color, so it runs the same when timeScale changes.
    /// </summary>
    IEnumerator Flash()
    {
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        GetComponent<SpriteRenderer>().material.color = originalColor;
        StopCoroutine("Flash");
    }

    /// <summary>
    /// The knockback is opposite to the walking direction: an enemy moving left is pushed right,
    /// and so on.
    /// </summary>
    IEnumerator Push_Back()
    {
        Vector3 new_direction = new Vector3(0f, 0f, 0f);

        // Knockback only happens when the enemy is walking toward the player's facing; an enemy
        // hit from any other angle stands still.
        if (moving_left && (GameObject.Find("Player").GetComponent<Sword>().right || GameObject.Find("Player").GetComponent<Bow>().right))
        {
            new_direction = new Vector3(1f, 0f, 0f);
        }
        else if (moving_right && (GameObject.Find("Player").GetComponent<Sword>().left || GameObject.Find("Player").GetComponent<Bow>().left))
        {
            new_direction = new Vector3(-1f, 0f, 0f);
        }
        else if (moving_up && (GameObject.Find("Player").GetComponent<Sword>().down || GameObject.Find("Player").GetComponent<Bow>().down))
        {
            new_direction = new Vector3(0f, -1f, 0f);
        }
        else if (moving_down && (GameObject.Find("Player").GetComponent<Sword>().up || GameObject.Find("Player").GetComponent<Bow>().up))
        {
            new_direction = new Vector3(0f, 1f, 0f);
        }

        // Twice the normal speed; with no match new_direction stays zero, so the enemy stops.
        rb.velocity = new_direction * movement_speed * 2;

        yield return new WaitForSecondsRealtime(4f);
        // After four real seconds the enemy is left standing until the next timed turn or a wall
        // touch calls change_direction.
        rb.velocity = new Vector3(0f, 0f, 0f);
        StopCoroutine("Push_Back");
    }

    /// <summary>
    /// Stops movement and animation for four real seconds, then picks a new direction (which
    /// restarts the timer), turns animation back on and clears frozen.
    /// </summary>
    IEnumerator Freeze()
    {
        rb.velocity = new Vector3(0f, 0f, 0f);
        GetComponent<Animator>().enabled = false;
        yield return new WaitForSecondsRealtime(4f);
        change_direction();
        GetComponent<Animator>().enabled = true;
        frozen = false;
        StopCoroutine("Freeze");
    }
}
