/*
 * Drives the boss body: it walks left and right on a timer, roars at a fixed interval and throws a
 * three-way spread of Fireball objects aimed at the player. Start begins the first leftward leg.
 * After that, Update starts the opposite leg each time movement_timer passes path_time, choosing
 * it from direction, which each leg sets when it ends. Legs only change trajectory, and Update
 * turns that into rb.velocity every frame unless frozen is set. Freeze and Flash are started from
 * outside this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aquamentas : MonoBehaviour
{

    public float movement_speed = 0.5f;
    public float path_time = 4f;
    private Rigidbody rb;
    private float movement_timer;
    public Vector3 trajectory = new Vector3(0f, 0f, 0f);
    private int fire = 1;
    public float fireball_speed = 2f;
    private float fireball_timer;
    public float fire_time = 6f;
    public int direction;
    private GameObject player;
    public Sprite fireball_sprite;
    public bool frozen;
    private Color originalColor;
    public AudioClip boss_death_sound_clip;
    public AudioClip take_damage_sound_clip;
    public AudioClip fire_sound_clip;

    private float nextStep;
    /// <summary>
    /// Roar interval in seconds. nextStep starts at 0, so the first roar plays on the first frame.
    /// </summary>
    private float stepTime = 10.6f;
    private bool first = true;
    public AudioClip roar_sound_clip;
    
    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        StartCoroutine("move_forward");
        player = GameObject.FindGameObjectWithTag("Player");
        originalColor = GetComponent<SpriteRenderer>().material.color;
    }

    void Update()
    {
        if(Time.time > nextStep) {
            nextStep = Time.time + stepTime;
            AudioSource.PlayClipAtPoint(roar_sound_clip, Camera.main.transform.position);
        }
        movement_timer += Time.deltaTime;
        fireball_timer += Time.deltaTime;

        // With path_time 4 and legs of 2 seconds, the boss moves for 2 seconds and then stands
        // still for about 2. Leg waits use real time while these timers use scaled deltaTime, so
        // the two drift apart if timeScale changes.
        if(movement_timer > path_time) {
            if(direction == 0) {
                StartCoroutine("move_backward");
            } else {
                StartCoroutine("move_forward");
            }
            fire++;
            movement_timer = 0;
        }

        if(fireball_timer > fire_time) {
           fireball();
           fireball_timer = 0;
        }
        if(!frozen) {
            rb.velocity = trajectory*movement_speed;
        } else {
            rb.velocity = new Vector3(0,0,0);
        }
        
    }

    IEnumerator move_forward() {
        trajectory = new Vector3(-1f, 0f, 0f);
        yield return new WaitForSecondsRealtime(2);
        trajectory = new Vector3(0f, 0f, 0f);
        direction = 0;
        StopCoroutine("move_forward");
        
    }

    IEnumerator move_backward() {
        trajectory = new Vector3(1f, 0f, 0f);
        // The first rightward leg lasts 2.5 seconds, covering 1.25 units at speed 0.5, against 2
        // seconds (1 unit) for every later leg.
        if(first == true) {
            first = false;
            yield return new WaitForSecondsRealtime(2.5f);
        } else {
            yield return new WaitForSecondsRealtime(2f);
        }
        trajectory = new Vector3(0f, 0f, 0f);
        direction = 1;
        StopCoroutine("move_backward");
    }

   void fireball() {
        AudioSource.PlayClipAtPoint(fire_sound_clip, Camera.main.transform.position);
        GameObject fireballObj = new GameObject("Fireball_Mid");
        // All three fireballs spawn one unit left of the body. Parenting them to the boss means
        // destroying the boss removes them too.
        fireballObj.transform.position = new Vector3(rb.position.x - 1, rb.position.y, 0);
        fireballObj.transform.parent = this.gameObject.transform;
        Fireball fScript1 = fireballObj.AddComponent<Fireball>();
        fScript1.trajectory = (player.transform.position - rb.position).normalized;


        GameObject fireballObj2 = new GameObject("Fireball_Top");
        fireballObj2.transform.position = new Vector3(rb.position.x - 1, rb.position.y + 1, 0);
        fireballObj2.transform.parent = this.gameObject.transform;
        Fireball fScript2 = fireballObj2.AddComponent<Fireball>();
        // Rotating the aimed direction by -20 degrees about z turns it clockwise, and the bottom
        // ball uses +20, giving a 40 degree fan.
        fScript2.trajectory = ((Quaternion.Euler(0f,0f,-20f))*fScript1.trajectory).normalized;


        GameObject fireballObj3 = new GameObject("Fireball_Bot");
        fireballObj3.transform.position = new Vector3(rb.position.x - 1, rb.position.y - 1, 0);
        fireballObj3.transform.parent = this.gameObject.transform;
        Fireball fScript3 = fireballObj3.AddComponent<Fireball>();
        fScript3.trajectory = ((Quaternion.Euler(0f,0f,20f))*fScript1.trajectory).normalized;
    }

    /// <summary>
    /// Only zeroes velocity and waits 4 real seconds before clearing frozen. The caller must set
    /// frozen itself, because Update holds velocity at zero only while frozen is true.
    /// </summary>
    public IEnumerator Freeze() {
        rb.velocity = new Vector3(0,0,0);
        yield return new WaitForSecondsRealtime(4);
        frozen = false;
        StopCoroutine("Freeze");
    }

    /// <summary>
    /// Alternates black and originalColor every 0.05 real seconds and ends on originalColor, the
    /// color read in Start.
    /// </summary>
    public IEnumerator Flash() {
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
}
