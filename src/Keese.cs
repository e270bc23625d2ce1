using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Moves in one of eight directions numbered 0 (up) clockwise to 7 (up-left), changing direction
/// each path interval and resting after a set number of intervals.
/// </summary>
public class Keese : MonoBehaviour {

    /// <summary>
    /// Methods to control how Keese move around the screen and interact with the environment and
    /// the player.
    /// </summary>

    public AudioClip death_sound_clip;

    /// <summary>
    /// This is a multiplier on unit direction vectors, so diagonals travel faster: (1,1) times 4
    /// gives a speed of about 5.66.
    /// </summary>
    public float movement_speed = 4f; // how fast the velocity of the Keese rigidbody changes
    public float path_time = 0.5f; // length of a time interval before the Keese rigidbody direction
    // is decided
    // stores the velocity in the axes at the beginning of a decided path time interval
    public Vector3 old_direction = new Vector3(0f,0f,0f);
    // stores the velocity in the axes at the end of the decided path time interval
    public Vector3 new_direction = new Vector3(0f,0f,0f);
    public Transform key; // Key object
    private Rigidbody rb; // Rigidbody component associated with the Keese
    private float timer; // time to move in a straight path
    /// <summary>
    /// Starts at 1 so that rest % time_to_rest reaches zero after time_to_rest - 1 direction
    /// changes; with the default of 5, that is four paths before resting.
    /// </summary>
    private int rest = 1; // track the movement time intervals in a non-wall collision situation
    public int time_to_rest = 5; // the number of movement intervals after which the Keese will rest
    /// <summary>
    /// Must stay in step with old_direction, because wall_collision picks the bounce from this
    /// number, not from the velocity vector.
    /// </summary>
    public int direction; // an int to mark the direction
    public bool moving = true; // used to keep track if the Keese is at rest or not
    private Animator anim; // Animator component

    void Start () {
        // initialize components
        rb = GetComponent<Rigidbody>();
        // determine a new path
        change_direction(false);
        // anim is assigned after change_direction, so nothing called from change_direction may use
        // it.
        anim = GetComponent<Animator>();
    }

    void Update () {
        // The timer still runs while resting, so the first check after waking goes straight to a
        // new path.
        timer += Time.deltaTime; // add to the time marker using the delta time value
        // move in whichever direction the Keese is set to move
        rb.velocity = old_direction * movement_speed;
        // The velocity is reapplied every frame, so an external push is overwritten until the next
        // change of direction.
        anim.SetBool("Moving", moving); // update Keese animation

        // check if a path time interval has ended
        if(timer > path_time)
        {
            // checking if the Keese should rest before updating its movement path
            if(rest % time_to_rest != 0)
            {
                // Each call also raises rest, so wall bounces count toward the rest cycle as well.
                change_direction(false);
            }
            else // begin the resting process and do NOT determine a new path
            {
                // The timer is not reset on this branch, so this runs every frame while rest is a
                // multiple of time_to_rest and starts a new coroutine each frame. Since rest stays
                // unchanged until the first coroutine sets it to 1, several coroutines overlap.
                StartCoroutine("pause_for_rest");
            }
        }        
    }

    /// <summary>
    /// Helper method to set the Keese on a new movement path.
    /// </summary>
    /// <param name="wall">Bool to determine if a wall was the collider that determined the new
    /// velocity to move the Keese rigidbody at</param>
    void change_direction(bool wall)
    {
        new_direction = old_direction; // initialization to old direction
        // Snapping happens before the new direction is applied, so the new straight path starts
        // from a grid-aligned point.
        round_position(); // tried to ensure that the Keese will move smoothly from its position

        // Both helpers rely on new_direction starting equal to old_direction: no_collision loops
        // until they differ.
        if(wall) { wall_collision(); } // changes new_direction if the Keese is on a 
        // collision path with a wall
        else { no_collision(); } // changes new_direction if the Keese is not on a collision path

        rb.velocity = new_direction * movement_speed; // move Keese in a new direction
        
        old_direction = new_direction; // for the next time this method is called
        // timer reset here is what keeps a new path from being re-chosen on the very next frame.
        timer = 0; // reset the path time interval 
        rest++; // to check when the Keese should rest              
    }

    /// <summary>
    /// Collision behavior for walls, and calling Die() when hit by player
    /// attacks. Any collision that changes the direction of the Keese relies on the
    /// change_direction() method.
    /// </summary>
    /// <param name="Coll">Collider that has entered onto another collider</param>
    void OnTriggerEnter(Collider Coll)
    {
        // assign the game object that collided
        GameObject other = Coll.gameObject;

        // keese-wall collisions
        if(other.tag == "wall")
        {
            // A wall hit forces a bounce at once, regardless of how far the path interval has
            // gone.
            change_direction(true);
        }
        else if (other.tag == "Bow") { Die(); } // arrow
        else if (other.tag == "Sword") { Die(); } // player's attack
        else if (other.tag == "Boomerang") { Die(); } // returning boomerang
        else if (other.tag == "blast") { Die(); } // explosion      

    }
    /// <summary>
    /// Helper method to try and ensure that Keese positions stay consistently on a whole or
    /// half numbered vector component value. This is an attempt to avoid collisions with walls
    /// that could cause the Keese not to move as anticipated when the Keese was
    /// bouncing off of the wall.
    /// </summary>
    void round_position()
    {
        float x_pos; // to store the rounded number of the x-axis position
        float y_pos; // to store the rounded number of the y-axis position
        // Snaps each coordinate to the nearest multiple of 0.5, e.g. 3.1 becomes 3, 3.3 becomes
        // 3.5, and 3.6 becomes 3.5. C# % keeps the sign of the dividend, so negative coordinates
        // take the whole-number branch for every fraction.
        if(rb.position.x % 1 < 0.25 || rb.position.x % 1 > 0.75) // round to whole number
        {
            x_pos = Mathf.Round(rb.position.x);
        }
        else if(rb.position.x % 1 < 0.5) // round up to the half
        {
            x_pos = rb.position.x + (0.5f - rb.position.x % 0.5f);
        }
        else // round down to the half
        {
            x_pos = rb.position.x - rb.position.x % 0.5f;
        }
        // essentially the same for the y-axis
        if(rb.position.y % 1 < 0.25 || rb.position.y % 1 > 0.75)
        {
            y_pos = Mathf.Round(rb.position.y);
        }
        else if(rb.position.y % 1 < 0.5)
        {
            y_pos = rb.position.y + (0.5f - rb.position.y % 0.5f);
        }
        else
        {
            y_pos = rb.position.y - rb.position.y % 0.5f;
        }

        // update the Rigidbody position accordingly
        rb.position = new Vector3(x_pos, y_pos, rb.position.z);        
    }
    /// <summary>
    /// Method that handles if the Keese has collided with a wall and
    /// sets how a Keese should avoid the wall when a collision has occurred.
    /// </summary>
    void wall_collision()
    {
        float rand = 0;

        // up
        if (direction == 0)
        {            
            // Range with float bounds can return 3.0 exactly, which matches none of the three
            // branches; in that case the Keese keeps its old direction after being nudged.
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x, rb.position.y - 0.1f, rb.position.z);

            // Each bounce picks one of the three directions pointing away from the wall side that
            // was hit, with equal chance.
            if (rand < 1)
            {
                new_direction = new Vector3(1f, -1f, 0f);
                direction = 3;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(0, -1f, 0f);
                direction = 4;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(-1f, -1f, 0f);
                direction = 5;
            }
        }
        // up-right
        else if (direction == 1)
        {            
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x - 0.1f, rb.position.y - 0.1f, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(0f, -1f, 0f);
                direction = 4;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(-1f, -1f, 0f);
                direction = 5;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(-1f, 0f, 0f);
                direction = 6;
            }
        }
        // right
        else if (direction == 2)
        {            
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x - 0.1f, rb.position.y, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(-1f, -1f, 0f);
                direction = 5;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(-1f, 0f, 0f);
                direction = 6;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(-1f, 1f, 0f);
                direction = 7;
            }
        }
        // down-right
        else if (direction == 3)
        {            
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x - 0.1f, rb.position.y + 0.1f, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(0f, 1f, 0f);
                direction = 0;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(-1f, 0f, 0f);
                direction = 6;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(-1f, 1f, 0f);
                direction = 7;
            }
        }
        // down
        else if (direction == 4)
        {
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x, rb.position.y + 0.1f, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(0f, 1f, 0f);
                direction = 0;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(1f, 1f, 0f);
                direction = 1;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(-1f, 1f, 0f);
                direction = 7;
            }
        }
        // down-left
        else if (direction == 5)
        {            
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x + 0.1f, rb.position.y + 0.1f, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(0f, 1f, 0f);
                direction = 0;
            }
            else if (rand < 2)
            {
                new_direction = new Vector3(1f, 1f, 0f);
                direction = 1;
            }
            else if (rand < 3)
            {
                new_direction = new Vector3(1f, 0f, 0f);
                direction = 2;
            }
        }
        // left
        else if (direction == 6)
        {
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x + 0.1f, rb.position.y, rb.position.z);

            if (rand < 1)
            {                
                new_direction = new Vector3(1f, 1f, 0f);
                direction = 1;
            }
            else if (rand < 2)
            {              
                new_direction = new Vector3(1f, 0f, 0f);
                direction = 2;
            }
            else if (rand < 3)
            {               
                new_direction = new Vector3(1f, -1f, 0f);
                direction = 3;
            }
        }
        // up-left
        else
        {            
            rand = UnityEngine.Random.Range(0.0f, 3.0f);

            // alter position after calculating deflection to avoid more wall collisions
            rb.position = new Vector3(rb.position.x + 0.1f, rb.position.y - 0.1f, rb.position.z);

            if (rand < 1)
            {
                new_direction = new Vector3(1f, 0f, 0f);
                direction = 2;
            }
            else if (rand < 2)
            {                
                new_direction = new Vector3(1f, -1f, 0f);
                direction = 3;
            }
            else if (rand < 3)
            {                
                new_direction = new Vector3(0f, -1f, 0f);
                direction = 4;
            }
        }
    }

    /// <summary>
    /// Method that picks a new random direction, different from the current one, when the
    /// Keese is not on a collision path with a wall.
    /// </summary>
    void no_collision()
    {
        // A loop is needed because the roll can land on the current direction; every roll gives a
        // valid direction, so the loop ends with probability 1.
        while(new_direction == old_direction)
        {
            // Eight equal bands of width 1 across -4 to 4 map to directions 0 through 7; the last
            // else also catches exactly 4.0.
            var rand = UnityEngine.Random.Range(-4.0f, 4.0f);
            if(rand < -3) { new_direction = new Vector3(0f,1f,0f); direction = 0; }        
            else if(rand < -2) { new_direction = new Vector3(1f,1f,0f); direction = 1; }     
            else if(rand < -1) { new_direction = new Vector3(1f,0f,0f); direction = 2; }     
            else if(rand < 0) { new_direction = new Vector3(1f,-1f,0f); direction = 3; }   
            else if(rand < 1) { new_direction = new Vector3(0f,-1f,0f); direction = 4; }     
            else if(rand < 2) { new_direction = new Vector3(-1f,-1f,0f); direction = 5; }     
            else if(rand < 3) { new_direction = new Vector3(-1f,0f,0f); direction = 6; }     
            else { new_direction = new Vector3(-1f,1f,0f); direction = 7; }
        }
    }

    /// <summary>
    /// Method to handle the Keese being destroyed. If it was the last Keese in the first Keese
    /// room and the Key was not already dropped, the Key object is dropped on the position of
    /// the Keese that died and keyDropped10 is set to true so that only one Key is dropped.
    /// If it was the last Keese in the last Keese room, that room's door is unlocked.
    /// </summary>
    void Die()
    {
        // play sound effect
        AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);

        // gather up all of the keese

        // Switched off here, so a Keese that dies in the same frame counts only Keese still on.
        enabled = false;
        GameObject[] keese_enemies = GameObject.FindGameObjectsWithTag("Keese");

        // keese kill count checking situation (call for the first Keese ROOM's door unlocking,
        // including dropping the key)
        bool not_other_room = false; // to check if this is not a smaller area with Keese
        // Counts include this Keese, because it is not destroyed until the end of the method, so a
        // count of 1 means it is the last one in the area; other Keese count while still on.
        var count = 0; // to count Keese inside a room
        // The bounds form the first room's rectangle, x 17–30 by y 1–9, with a 0.01 margin so
        // Keese on the edge still count.
        if(transform.position.x < 30.01f && transform.position.x > 16.99f
            && transform.position.y < 9.01f && transform.position.y > 0.99f)
        {
            not_other_room = true;
            foreach (GameObject keese in keese_enemies)
            {
                if ((keese == gameObject || keese.GetComponent<Keese>().enabled) && keese.transform.position.x < 30.01f && keese.transform.position.x > 16.99f
                    && keese.transform.position.y < 9.01f && keese.transform.position.y > 0.99f)
                {
                count++;
                }
            }
        }
        // only this Keese is left in the room
        if(count == 1)
        {
            // first room with keese locked doors (room 14)
            if(not_other_room)
            {
                // The Key10 flag on the named door tile keeps the key from being dropped more than
                // once for this room.
                if(!GameObject.Find("Tile_DOOR_LEFT_(1,0)").GetComponent<Key10>().keyDropped10)
                {
                    Instantiate(key, new Vector3(gameObject.transform.position.x,
                    gameObject.transform.position.y, gameObject.transform.position.z),
                    Quaternion.identity);
                    GameObject.Find("Tile_DOOR_LEFT_(1,0)").GetComponent<Key10>().keyDropped10
                        = true;
                }
            }
        }
        // count is reset so the second area check starts from zero.
        count = 0;

        // keese kill count checking situation (call for last room's door unlocking
        bool last_room = false;
        {
            // The last room's rectangle is x 17–30 by y 23–31; a Keese outside both rectangles
            // only gets destroyed.
            if (transform.position.x < 30.01f && transform.position.x > 16.99f
                && transform.position.y < 31.01f && transform.position.y > 22.99f)
            {
                last_room = true;
                foreach (GameObject keese in keese_enemies)
                {
                    if ((keese == gameObject || keese.GetComponent<Keese>().enabled) && keese.transform.position.x < 30.01f && keese.transform.position.x > 16.99f
                        && keese.transform.position.y < 31.01f && keese.transform.position.y > 22.99f)
                    {
                        count++;
                    }
                }
            }
            if(count == 1)
            {
                if(last_room) // locked doors to go back to pushable tile puzzle area
                {
                    // Setting unlock lets LockDoor.Update swap the sprite and disable the door
                    // collider on its next frame.
                    GameObject.Find("Tile_DOOR_RIGHT_KEESE").GetComponent<LockDoor>().unlock
                        = true;
                }
            }
            // Destroy runs after both checks, so this Keese is still found by the tag search
            // above.
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Coroutine method to stop a Keese's movement for a random time interval
    /// </summary>
    /// <returns>IEnumerator to be used in an iterator object by the coroutine</returns>
    IEnumerator pause_for_rest()
    {
        // While resting, Update still overwrites the velocity with old_direction * movement_speed
        // each frame, so this zeroing lasts only until the next Update.
        moving = false; // set animation and state bool to false
        rb.velocity = new Vector3(0f,0f,0f); // rigidbody to not move

        // wait
        float random_time = UnityEngine.Random.Range(1.0f, 2.0f);
        // Uses real time, so the rest length ignores the time scale.
        yield return new WaitForSecondsRealtime(random_time);

        // reset resting method
        rest = 1;
        // Resetting rest to 1 makes the next rest come after the full interval count again.
        StopCoroutine("pause_for_rest");
        // move again
        moving = true;
    }

}
