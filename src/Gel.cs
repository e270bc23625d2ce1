/*
 * Moves an enemy around a grid in random single steps and kills it on contact with certain tagged
 * objects. Update starts move_cell whenever moving is false. move_cell sets moving at once, so
 * only one step runs at a time. Each step snaps to whole coordinates, picks a direction, moves,
 * stops, pauses, and then clears moving. Triggers tagged Bow, Sword, Boomerang or blast play the
 * death sound and destroy the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gel : MonoBehaviour
{
    public AudioClip death_sound_clip;
    private Rigidbody rb;
    public bool moving;
    /// <summary>
    /// Direction code set with each step: 0 up, 1 right, 2 down, 3 left.
    /// </summary>
    public int gel_moving;
    public float movement_speed = 1;
    public Vector3 direction = new Vector3(0, 0, 0);
    public float time_to_move = 1;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!moving)
        {
            StartCoroutine("move_cell");
        }
    }

    IEnumerator move_cell()
    {
        moving = true;
        // Rounding x and y before each step keeps the gel aligned to whole-unit cells even if the
        // previous move drifted.
        rb.position = new Vector3(Mathf.Round(rb.position.x), Mathf.Round(rb.position.y), rb.position.z);

        // Four direction bands: -1.5 goes left, -0.3 goes right, 1.4 goes down, and 0.7 goes up.
        float random_value = Random.Range(-2f, 2f);
        if (random_value < 0)
        {
            if (random_value < -1)
            {
                direction = new Vector3(-1, 0, 0);
                gel_moving = 3;
            }
            else
            {
                direction = new Vector3(1, 0, 0);
                gel_moving = 1;
            }
        }
        else
        if (random_value > 1)
        {
            direction = new Vector3(0, -1, 0);
            gel_moving = 2;
        }
        else
        {
            direction = new Vector3(0, 1, 0);
            gel_moving = 0;
        }
        rb.velocity = direction * movement_speed;
        // With the default speed of 1 and time_to_move of 1, a step covers one unit.
        yield return new WaitForSecondsRealtime(time_to_move);
        rb.velocity = new Vector3(0, 0, 0);

        // A random 1 to 2 second pause between steps.
        float random_time = Random.Range(1f, 2f);
        yield return new WaitForSecondsRealtime(random_time);

        moving = false;
        StopCoroutine("move_cell");
    }

    void OnTriggerEnter(Collider Coll)
    {
        GameObject obj = Coll.gameObject;
        // Every one of these four tags has the same effect.
        if (obj.tag == "Bow")
        {
            AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);
            Destroy(gameObject);
        }
        else
        if (obj.tag == "Sword")
        {
            AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);
            Destroy(gameObject);
        }
        else
        if (obj.tag == "Boomerang")
        {
            AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);
            Destroy(gameObject);
        }else
        if(obj.tag == "blast")
        {
            AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);
            Destroy(gameObject);
        }
    }


   
}
