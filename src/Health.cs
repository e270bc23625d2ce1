/*
 * Tracks damage to the player, knocks it back and blinks it on each hit, and runs the game-over
 * menu after death. The trigger callbacks choose a response from the touching object's tag. They
 * take one life through the shared Inventory and then call CheckIfDead, which sets the dead flag
 * and starts the delayed game-over sequence. Each guarded hit raises the invincible flag, and only
 * the end of a knockback coroutine clears it, so guarded hits are spaced by that window. Update
 * drives the two states set elsewhere: the death menu while dead, and following a grabbing
 * WallMaster while captured. Start must run first, since every other method uses the objects it
 * looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour
{
    public int maxHealth = 6;

    /// <summary>
    /// Shared life store. Hits change it with add_Life(-1) and CheckIfDead reads it back, so it has
    /// to be assigned before the first hit or those calls throw.
    /// </summary>
    public Inventory inventory;
    /// <summary>
    /// A guarded hit raises this, and only a Knocked* coroutine clears it, about 0.7 seconds of
    /// real time later (0.2 plus 0.5). While it is true, every hit branch except WallMaster is
    /// skipped.
    /// </summary>
    bool invincible = false;
    /// <summary>
    /// Only CheckIfDead sets this, and nothing here clears it. Once it is true, Update runs the
    /// game-over menu on every frame until a scene load or quit.
    /// </summary>
    bool dead = false;

    /// <summary>
    /// Played once at the camera position, in the same call that marks the player dead.
    /// </summary>
    public AudioClip death_sound_clip;

    /// <summary>
    /// Not played directly. CheckIfDead puts it into the main camera's AudioSource, and PlayMusic
    /// starts that source after its delay.
    /// </summary>
    public AudioClip game_over_music;
    /// <summary>
    /// Played at the camera position each time Shift moves the selector heart.
    /// </summary>
    public AudioClip selection_changed_sound_clip;

    /// <summary>
    /// Played at the camera position on every hit that costs a life, before CheckIfDead runs.
    /// </summary>
    public AudioClip damaged_sound_clip;

    /// <summary>
    /// While captured, Update pins the player's Rigidbody to the captor's. When the captor is
    /// destroyed, Unity's overloaded null check makes it compare equal to null and the player is
    /// released.
    /// </summary>
    bool captured = false;
    GameObject captor;

    GameObject player;

    /// <summary>
    /// Cached in Start before any hit, so Flash can return the sprite to this tint after turning it
    /// cyan.
    /// </summary>
    Color originalColor;

    /// <summary>
    /// The three menu slots the selector heart moves between. Update reads the heart's current
    /// position both to pick the next slot and to decide what Return does.
    /// </summary>
    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;

    GameObject selectHeart;
    GameObject gameOverText;
    GameObject gameOverScreen;

    Renderer gameOverRenderer;

    // Start is called before the first frame update
    void Start()
    {
        // Objects are looked up by name. The player and the game-over screen are used right away,
        // so if either is missing the next line throws; the heart and text are first used at
        // death.
        player = GameObject.Find("Player");
        originalColor = player.GetComponent<SpriteRenderer>().material.color;

        gameOverText = GameObject.Find("Game_Over_Text");
        gameOverScreen = GameObject.Find("Game_Over_Screen");
        selectHeart = GameObject.Find("Select Heart");
        gameOverRenderer = gameOverScreen.GetComponent<Renderer>();
        // A sorting order of 2 draws the game-over screen above renderers left at the default
        // order of 0.
        gameOverRenderer.sortingOrder = 2;

        // These must match where the heart is placed in the scene. Update compares positions with
        // ==, which in Unity only tolerates differences of about 1e-5.
        pos1 = new Vector3(84.7f, 51.65f, 0);
        pos2 = new Vector3(83f, 50.32f, 0);
        pos3 = new Vector3(84f, 49f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // While dead, the menu reads input every frame. ArrowKeyMovement is switched off again on
        // each frame, so a knockback coroutine from an earlier hit that re-enables it after 0.2
        // seconds does not return control.
        if (dead)
        {
            player.GetComponent<ArrowKeyMovement>().enabled = false;

            // Either Shift key moves the heart from pos1 to pos2 to pos3 and back to pos1. A
            // position that matches neither pos1 nor pos2 falls into the else and snaps to pos1.
            if ((Input.GetKeyDown(KeyCode.LeftShift) ||
                 Input.GetKeyDown(KeyCode.RightShift)))
            {
                if (selectHeart.transform.position == pos1)
                {
                    selectHeart.transform.position = pos2;
                }
                else if (selectHeart.transform.position == pos2)
                {
                    selectHeart.transform.position = pos3;
                }
                else
                {
                    selectHeart.transform.position = pos1;
                }

                AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);

            }

            // Return acts on the slot the heart sits in: pos1 loads the first named scene, pos2
            // loads MainMenu, and anything else calls Application.Quit, which does nothing inside
            // the editor.
            if (Input.GetKeyDown("return"))
            {
                if (selectHeart.transform.position == pos1)
                {
                    SceneManager.LoadScene("Jordan_Zelda");
                }
                else if (selectHeart.transform.position == pos2)
                {
                    SceneManager.LoadScene("MainMenu");
                }
                else
                {
                    Application.Quit();
                }
            }
        }

        // This is the only place captured is cleared, and it happens only after the grabbing
        // object has been destroyed.
        if (captured)
        {
            // On release, the player and the main camera are placed at fixed coordinates, and
            // movement is re-enabled on this object's ArrowKeyMovement.
            if (captor == null)
            {
                gameObject.GetComponent<Rigidbody>().position = new Vector3(39.5f, 2, 0);
                GetComponent<ArrowKeyMovement>().enabled = true;
                GameObject.Find("Main Camera").transform.position = new Vector3(39.5f, 6.8f, -13f);
                captured = false;
            }
            else
            {
                // Copying the captor's position every frame replaces the player's own motion,
                // because movement stays disabled until release.
                gameObject.GetComponent<Rigidbody>().position = captor.GetComponent<Rigidbody>().position;
            }
        }
    }


    //when the player touches a trigger(blade trap, enemies, WallMaster arm)
    private void OnTriggerEnter(Collider Coll)
    {
        // Within each hit the steps run in this order: disable movement, take a life, play the
        // sound, call CheckIfDead, then raise invincible. Because of this order, the !dead check
        // sees the result of this same hit.
        GameObject enemy = Coll.gameObject;

        // Knockback here is measured from the fixed point blade_trap_pos, not from the touching
        // object, and the comparisons run the other way from the enemy branches. For example, a
        // player at (20, 62) has horizontal gap 3.5 and vertical gap 2, so the axis is horizontal,
        // and since 20 < 23.5 KnockedRight starts.
        if (enemy.tag == "BladeTrap" && !invincible)
        {
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            inventory.add_Life(-1);
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
            CheckIfDead();

            // Raising invincible now stops the next physics step's OnTriggerStay from charging
            // another life for the same contact.
            invincible = true;
            if (!dead)
            {
                Vector3 blade_trap_pos = new Vector3(23.5f, 60, 0);
                Vector3 player_pos = player.transform.position;

                //determine wether to knock back horizontal or vertically
                if (Mathf.Abs(player_pos.x - blade_trap_pos.x) > Mathf.Abs(transform.position.y - blade_trap_pos.y))
                {
                    if (transform.position.x < blade_trap_pos.x)
                    {
                        StartCoroutine("KnockedRight");
                    }
                    else
                    {
                        StartCoroutine("KnockedLeft");
                    }
                }
                else if (Mathf.Abs(transform.position.x - blade_trap_pos.x) < Mathf.Abs(transform.position.y - blade_trap_pos.y))
                {
                    if (transform.position.y < blade_trap_pos.y)
                    {
                        StartCoroutine("KnockedUp");
                    }
                    else
                    {
                        StartCoroutine("KnockedDown");
                    }
                }
            }
            // Flash runs even when the hit was fatal. It ends on originalColor, replacing the cyan
            // that CheckIfDead set.
            StartCoroutine("Flash");
        }

        // Stalfo, Keese, Gel, Goriya and harmful boomerangs share one pattern. The larger of the
        // horizontal and vertical gaps picks the axis, and the player is pushed away from the
        // enemy along it. For example, with the player at (30, 58) and the enemy at (28, 57), the
        // x gap of 2 beats the y gap of 1, and 30 > 28 starts KnockedRight.
        if (enemy.tag == "Stalfo")
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");
            }
        }
        else if (enemy.tag == "Keese")
        {
            // Same steps and knockback rule as the Stalfo branch.
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Gel")
        {
            // Same steps and knockback rule as the Stalfo branch.
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Goriya")
        {
            // Same steps and knockback rule as the Stalfo branch.
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Goriya_Boomerang" && enemy.GetComponent<Goriya_Boomerang>().harmful)
        {
            // Reached only when the boomerang's harmful flag is true. A boomerang that is not
            // harmful matches none of the later tags, so its touch does nothing.
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "WallMaster")
        {
            // A WallMaster costs a life on contact whatever the invincible flag says. If the hit
            // is not fatal, movement stops and this hand becomes the captor that Update carries
            // the player with.
            inventory.add_Life(-1);
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
            CheckIfDead();
            if (!dead)
            {
                GetComponent<ArrowKeyMovement>().enabled = false;
                captured = true;
                captor = enemy;
            }
        }
        else if ((enemy.tag == "Fireball" || enemy.tag == "Aquamentas") && !invincible)
        {
            // Fireball and Aquamentas always knock the player left, whichever side they hit from,
            // and Flash runs only when the hit was not fatal.
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            inventory.add_Life(-1);
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
            CheckIfDead();

            invincible = true;
            if (!dead)
            {

                StartCoroutine("KnockedLeft");

                StartCoroutine("Flash");

            }
        }

    }

    private void OnTriggerStay(Collider Coll)
    {
        // Runs on every physics step while a trigger overlaps and uses the same branches as
        // OnTriggerEnter. A player still touching an enemy when invincible clears is therefore hit
        // again without having to leave and re-enter.
        GameObject enemy = Coll.gameObject;


        // On the first overlapping step this raises invincible, so later steps skip this branch
        // until a knockback coroutine clears the flag.
        if (enemy.tag == "BladeTrap" && !invincible)
        {
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            inventory.add_Life(-1);
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
            CheckIfDead();

            invincible = true;
            if (!dead)
            {
                Vector3 blade_trap_pos = new Vector3(23.5f, 60, 0);
                Vector3 player_pos = player.transform.position;

                //determine wether to knock back horizontal or vertically
                if (Mathf.Abs(player_pos.x - blade_trap_pos.x) > Mathf.Abs(transform.position.y - blade_trap_pos.y))
                {
                    if (transform.position.x < blade_trap_pos.x)
                    {
                        StartCoroutine("KnockedRight");
                    }
                    else
                    {
                        StartCoroutine("KnockedLeft");
                    }
                }
                else if (Mathf.Abs(transform.position.x - blade_trap_pos.x) < Mathf.Abs(transform.position.y - blade_trap_pos.y))
                {
                    if (transform.position.y < blade_trap_pos.y)
                    {
                        StartCoroutine("KnockedUp");
                    }
                    else
                    {
                        StartCoroutine("KnockedDown");
                    }
                }
            }
            StartCoroutine("Flash");
        }

        // The enemy branches repeat OnTriggerEnter's logic. Only the first step after
        // invincibility ends actually deals damage.
        if (enemy.tag == "Stalfo")
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");
            }
        }
        else if (enemy.tag == "Keese")
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Gel")
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Goriya")
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "Goriya_Boomerang" && enemy.GetComponent<Goriya_Boomerang>().harmful)
        {
            if (!invincible)
            {
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();

                invincible = true;
                if (!dead)
                {
                    //determine wether to knock back horizontal or vertically
                    if (Mathf.Abs(player.transform.position.x - enemy.transform.position.x) > Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.x > enemy.transform.position.x)
                        {
                            StartCoroutine("KnockedRight");
                        }
                        else
                        {
                            StartCoroutine("KnockedLeft");
                        }
                    }
                    else if (Mathf.Abs(transform.position.x - enemy.transform.position.x) < Mathf.Abs(transform.position.y - enemy.transform.position.y))
                    {
                        if (transform.position.y > enemy.transform.position.y)
                        {
                            StartCoroutine("KnockedUp");
                        }
                        else
                        {
                            StartCoroutine("KnockedDown");
                        }
                    }
                }

                StartCoroutine("Flash");

            }
        }
        else if (enemy.tag == "WallMaster")
        {
            // The grab costs its life once; the captured player stays in the hand every frame.
            if (!captured)
            {
                inventory.add_Life(-1);
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                CheckIfDead();
            }
            // This is set again on every step, so the player stays grabbed, with captor pointing
            // at whichever WallMaster is touching.
            GetComponent<ArrowKeyMovement>().enabled = false;
            captured = true;
            captor = enemy;

            // Switches the hand to the closed sprite stored on the Spawn_WallMaster of its parent.
            // A WallMaster with no parent carrying that component throws here.
            captor.GetComponent<SpriteRenderer>().sprite = captor.transform.parent.GetComponent<Spawn_WallMaster>().sprite_close;
        }
        else if ((enemy.tag == "Fireball" || enemy.tag == "Aquamentas") && !invincible)
        {
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            inventory.add_Life(-1);
            AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
            CheckIfDead();

            invincible = true;
            if (!dead)
            {

                StartCoroutine("KnockedLeft");

                StartCoroutine("Flash");

            }
        }

    }


    //knock the character back up
    IEnumerator KnockedUp()
    {
        // For the 0.2 second push, the player sits on the Enemies layer, so its collisions follow
        // that layer's settings; afterwards it returns to Player.
        player.layer = LayerMask.NameToLayer("Enemies");
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        // At 8 units per second for 0.2 seconds the push covers about 1.6 units, less if
        // collisions or drag slow it. The Vector2 becomes a Vector3 with z set to 0.
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 8);
        // Real-time waits keep counting even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.2f);
        player.layer = LayerMask.NameToLayer("Player");
        // Movement comes back after 0.2 seconds, but invincible stays on for another 0.5 seconds,
        // so the player can move while still immune.
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        yield return new WaitForSecondsRealtime(.5f);
        // This line and its copies in the other three knockback coroutines are the only places a
        // hit's invincibility ends.
        invincible = false;

        StopCoroutine("KnockedUp");
    }

    //knock the character back down
    IEnumerator KnockedDown()
    {
        // Same timing as KnockedUp, with velocity (0, -8).
        player.layer = LayerMask.NameToLayer("Enemies");
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, -8);
        yield return new WaitForSecondsRealtime(0.2f);
        player.layer = LayerMask.NameToLayer("Player");
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        yield return new WaitForSecondsRealtime(.5f);
        invincible = false;

        StopCoroutine("KnockedDown");
    }

    //knock the character back left
    IEnumerator KnockedLeft()
    {
        // Same timing as KnockedUp, with velocity (-8, 0). The Fireball and Aquamentas branches
        // start this coroutine directly.
        player.layer = LayerMask.NameToLayer("Enemies");
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Rigidbody>().velocity = new Vector2(-8, 0);
        yield return new WaitForSecondsRealtime(0.2f);
        player.layer = LayerMask.NameToLayer("Player");
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        yield return new WaitForSecondsRealtime(.5f);
        invincible = false;

        StopCoroutine("KnockedLeft");
    }

    //knock the character back right
    IEnumerator KnockedRight()
    {
        // Same timing as KnockedUp, with velocity (8, 0).
        player.layer = LayerMask.NameToLayer("Enemies");
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        player.GetComponent<Rigidbody>().velocity = new Vector2(8, 0);
        yield return new WaitForSecondsRealtime(0.2f);
        player.layer = LayerMask.NameToLayer("Player");
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        yield return new WaitForSecondsRealtime(.5f);
        invincible = false;

        StopCoroutine("KnockedRight");
    }

    //make the character blink after being damaged
    IEnumerator Flash()
    {
        // Three cyan blinks of 0.05 seconds each, separated by 0.05 second gaps, about 0.25
        // seconds in all, ending on originalColor. Reading .material gives this renderer its own
        // material instance, so only the player is tinted.
        player.GetComponent<SpriteRenderer>().material.color = Color.cyan;
        yield return new WaitForSecondsRealtime(0.05f);
        player.GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        player.GetComponent<SpriteRenderer>().material.color = Color.cyan;
        yield return new WaitForSecondsRealtime(0.05f);
        player.GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(.05f);
        player.GetComponent<SpriteRenderer>().material.color = Color.cyan;
        yield return new WaitForSecondsRealtime(0.05f);
        player.GetComponent<SpriteRenderer>().material.color = originalColor;

        StopCoroutine("Flash");
    }


    /// <summary>
    /// Started by CheckIfDead. The dead player stays visible for 2.7 real seconds before the scene
    /// switches to the game-over view.
    /// </summary>
    IEnumerator PlayMusic()
    {
        yield return new WaitForSecondsRealtime(2.7f);

        // GameObject.Find returns only active objects, so Canvas and Level must still be active
        // when this runs. Deactivating them hides them behind the game-over view.
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("Level").SetActive(false);
        // Turns on the renderers for the game-over text, screen and selector heart, so the menu
        // that Update drives becomes visible.
        gameOverText.GetComponent<SpriteRenderer>().enabled = true;
        gameOverScreen.GetComponent<MeshRenderer>().enabled = true;
        selectHeart.GetComponent<SpriteRenderer>().enabled = true;

        // Disabling these components stops their Update calls while the menu is shown.
        player.GetComponent<StartButton>().enabled = false;
        player.GetComponent<Cheats>().enabled = false;

        // Moves the camera to fixed coordinates near the heart slots pos1 to pos3, where the
        // game-over screen is drawn.
        Camera.main.GetComponent<Transform>().position = new Vector3(87.5f, 50.8f, -13.01f);

        // Plays game_over_music, which CheckIfDead assigned to this source before starting this
        // coroutine.
        Camera.main.GetComponent<AudioSource>().Play();


        StopCoroutine("PlayMusic");
    }

    //check to see fi the character is dead
    void CheckIfDead()
    {
        // Life at or below zero counts as dead, so a count that overshoots to -1 also dies. Every
        // damage branch calls this right after add_Life(-1).
        if (inventory.return_Life() <= 0)
        {
            dead = true;
            // Stops any remaining motion and leaves the player tinted cyan until the view changes.
            player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            player.GetComponent<SpriteRenderer>().material.color = Color.cyan;
            player.GetComponent<ArrowKeyMovement>().enabled = false;
            // With its BoxCollider disabled, the player gets no further trigger callbacks through
            // that collider.
            player.GetComponent<BoxCollider>().enabled = false;
            AudioSource.PlayClipAtPoint(death_sound_clip, Camera.main.transform.position);
            // The clip is only assigned here. PlayMusic starts the source after its 2.7 second
            // wait.
            Camera.main.GetComponent<AudioSource>().clip = game_over_music;
            StartCoroutine("PlayMusic");
        }
    }

}
