/*
 * Handles the player's pickups and their win sequence. OnTriggerEnter reacts to the touched
 * object's tag: it adds rupees, bombs, keys and life to the Inventory on the same object, turns on
 * weapon scripts and UI, and opens locked doors for a key. Touching the triforce freezes the
 * player and starts the Win coroutine. After a real-time delay, Win swaps the level for an end
 * screen and sets won. Only once won is true does Update read input, moving a heart cursor among
 * three fixed positions and loading a scene or quitting on Return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Collector : MonoBehaviour
{
    /// <summary>
    /// Pickup clips are played with PlayClipAtPoint at the camera, so each spawns its own temporary
    /// source. The triforce and win clips are instead assigned to the camera's AudioSource and
    /// replayed, taking over whatever clip it held.
    /// </summary>
    public AudioClip rupee_collection_sound_clip;
    public AudioClip heart_collection_sound_clip;
    public AudioClip weapon_collection_sound_clip;
    public AudioClip unlock_door_sound_clip;
    public AudioClip triforce_collection_sound_clip;
    public AudioClip win_game_music;
    /// <summary>
    /// These poses are put on the player's SpriteRenderer while its Animator is off. The bow pose
    /// is held for one real second and the triforce pose until the end screen.
    /// </summary>
    public Sprite triforcePose;
    public Sprite bowPose;
    /// <summary>
    /// Set true on pickup and never cleared in this class.
    /// </summary>
    public bool hasBow;
    public bool hasBoomerang;
    private bool won;//Start at false whenever you start the game.
    /// <summary>
    /// Taken from this same object in Start; the rupee, key and heart branches skip their inventory
    /// update when it is missing.
    /// </summary>
    private Inventory inv;
    /// <summary>
    /// The three end-screen cursor slots, in world space near where Win moves the camera; Update
    /// steps the cursor pos1 → pos2 → pos3 → pos1.
    /// </summary>
    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 pos3;
    private GameObject selectHeart;
    private GameObject gameOverText;
    private GameObject gameOverScreen;
    public int maxHealth = 6;
    // Start is called before the first frame update
    private void Start()
    {
        inv = GetComponent<Inventory>();
        if (inv == null)
        {
            Debug.LogWarning("Player has no inventory to store things in!!");
        }
        // GameObject.Find only returns active objects, so these end-screen objects must be active
        // at Start; Win later shows them by enabling their renderers rather than by activating
        // them.
        gameOverText = GameObject.Find("Game_Over_Text");
        gameOverScreen = GameObject.Find("Game_Over_Screen");
        selectHeart = GameObject.Find("Select Heart");
        pos1 = new Vector3(84.7f, 51.65f, 0f);
        pos2 = new Vector3(83f, 50.32f, 0f);
        pos3 = new Vector3(84f, 49f, 0f);
    }

    // Update is called once per frame
    private void Update()
    {
        // Menu input is ignored until Win sets won, so Shift and Return do nothing during normal
        // play.
        if (won)
        {
            if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
            {
                // Vector3 == compares within a small tolerance; this works because the cursor is
                // only ever set to these exact vectors. A cursor at any other spot jumps to pos1
                // on Shift.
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
                AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
            }
            // Choices by slot: pos1 reloads Dungeon_Zelda, pos2 loads MainMenu, and anything else
            // calls Application.Quit, which has no effect in the editor.
            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (selectHeart.transform.position == pos1)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Dungeon_Zelda", UnityEngine.SceneManagement.LoadSceneMode.Single);
                }
                else if (selectHeart.transform.position == pos2)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu", UnityEngine.SceneManagement.LoadSceneMode.Single);
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }

    //Called when a collider crosses a trigger for this object
    private void OnTriggerEnter(Collider Coll)
    {
        GameObject g = Coll.gameObject;
        // Tags are tested with separate ifs rather than else-ifs; since an object has one tag, at
        // most one branch acts per trigger.
        if (g.tag == "rupee")
        {
            if (inv != null)
            {
                inv.add_Rupee(1);
            }
            Destroy(g);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
        }
        if (g.tag == "blue_rupee")
        {
            if (inv != null)
            {
                // A blue rupee is worth 5 against 1 for the plain one; both vanish and play the
                // same clip even without an inventory.
                inv.add_Rupee(5);
            }
            Destroy(g);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
        }
        // The bow pickup is not destroyed here; BowAnimation lifts it over the player and destroys
        // it after one second.
        if (g.tag == "BowWeapon")//Bow logic
        {
            hasBow = true;
            GameObject.Find("Arrow UI").GetComponent<Image>().enabled = false;
            GameObject.Find("Bow In Inventory").GetComponent<Image>().enabled = true;
            AudioSource.PlayClipAtPoint(weapon_collection_sound_clip, Camera.main.transform.position);
            // At most one of the Bomb, Boomerang and Bow slots is shown as active. A new weapon
            // becomes the active one, with its script enabled on Player, only if neither of the
            // other two slots is showing.
            if (!GameObject.Find("Bomb UI").GetComponent<Image>().enabled && !GameObject.Find("Boomerang UI").GetComponent<Image>().enabled)
            {
                GameObject.Find("Bow UI").GetComponent<Image>().enabled = true;
                GameObject.Find("Player").GetComponent<Bow>().enabled = true; //bow is now active once collected
            }
            StartCoroutine("BowAnimation");
        }
        if (g.tag == "Boomerang_Pickup")
        {
            Destroy(g);
            hasBoomerang = true;
            GameObject.Find("Boomerang In Inventory").GetComponent<Image>().enabled = true;
            AudioSource.PlayClipAtPoint(weapon_collection_sound_clip, Camera.main.transform.position);
            if (!GameObject.Find("Bomb UI").GetComponent<Image>().enabled && !GameObject.Find("Bow UI").GetComponent<Image>().enabled)
            {
                GameObject.Find("Boomerang UI").GetComponent<Image>().enabled = true;
                GameObject.Find("Player").GetComponent<Boomerang>().enabled = true; //boomerang is active once collected
            }
        }
        if (g.tag == "bomb")
        {
            Destroy(g);
            AudioSource.PlayClipAtPoint(weapon_collection_sound_clip, Camera.main.transform.position);
            // Each bomb pickup adds 4 bombs.
            inv.add_bomb(4); //add bombs to inventory
            if (!GameObject.Find("Boomerang UI").GetComponent<Image>().enabled && !GameObject.Find("Bow UI").GetComponent<Image>().enabled)
            {
                GameObject.Find("Bomb UI").GetComponent<Image>().enabled = true;
                GameObject.Find("Player").GetComponent<Bomb>().enabled = true;
            }
        }
        if (g.tag == "key")
        {
            if (inv != null)
            {
                inv.add_key(1);
            }
            Destroy(g);
            AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
        }
        if (g.tag == "heart")
        {
            // A heart adds 2 life but stops at maxHealth. One below maxHealth only 1 is added, and
            // at maxHealth nothing is added. The heart is used up either way.
            if (inv != null && inv.return_Life() < maxHealth)
            {
                // With maxHealth 6: life 5 gains 1 to reach 6, life 4 gains 2 to reach 6, and life
                // 6 gains nothing.
                if (inv.return_Life() == maxHealth - 1)
                {
                    inv.add_Life(1);
                }
                else
                {
                    inv.add_Life(2);
                }
            }
            Destroy(g);
            AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);//make heart noise
        }
        // Doors only react while at least one key is held; every branch below ends by spending
        // exactly one key, including pair doors that open two halves.
        if (g.tag == "locked_door" && inv.return_keys() > 0)
        {
            if (g.name.Equals("LockedDoorSideways"))//Sideways doors are such a pain, so destroy whole door on unlock
            {
                Destroy(g);
            }
            else if (g.name.Equals("LockedDoorPair2") || g.name.Equals("LockedDoorPair2.5"))
            {
                // Touching either half of pair 2 destroys both halves at once.
                Destroy(GameObject.Find("LockedDoorPair2"));
                Destroy(GameObject.Find("LockedDoorPair2.5"));
            }
            else if (g.name.Equals("LockedDoorPair1"))
            {
                // Pair 1 opens by animation: the Unlock trigger fires and all box colliders on the
                // door and its children are turned off so the player can pass. Its 1.5 half is
                // simply destroyed.
                Animator animator = g.GetComponent<Animator>();
                animator.SetTrigger("Unlock");
                Component[] boxes = g.GetComponentsInChildren(typeof(BoxCollider));
                foreach (Component comp in boxes)
                {
                    BoxCollider col = (BoxCollider)comp;
                    col.enabled = false;
                }
                Destroy(GameObject.Find("LockedDoorPair1.5"));
            }
            else if (g.name.Equals("LockedDoorPair1.5"))
            {
                // This is the mirror case: touching the 1.5 half opens LockedDoorPair1, found by
                // name, the same way.
                Destroy(GameObject.Find("LockedDoorPair1.5"));
                Animator animator = GameObject.Find("LockedDoorPair1").GetComponent<Animator>();
                animator.SetTrigger("Unlock");
                Component[] boxes = GameObject.Find("LockedDoorPair1").GetComponentsInChildren(typeof(BoxCollider));
                foreach (Component comp in boxes)
                {
                    BoxCollider col = (BoxCollider)comp;
                    col.enabled = false;
                }
            }
            else
            {
                // Any other locked door opens by its own Unlock animation, with its colliders
                // disabled.
                Animator animator = g.GetComponent<Animator>();
                animator.SetTrigger("Unlock");
                Component[] boxes = g.GetComponentsInChildren(typeof(BoxCollider));
                foreach (Component comp in boxes)
                {
                    BoxCollider col = (BoxCollider)comp;
                    col.enabled = false;
                }
            }
            inv.add_key(-1);
            AudioSource.PlayClipAtPoint(unlock_door_sound_clip, Camera.main.transform.position);
        }
        if (g.tag == "triforce")
        {
            // The triforce tune replaces the camera's current clip; Win later swaps in
            // win_game_music the same way.
            Camera.main.GetComponent<AudioSource>().clip = triforce_collection_sound_clip;
            Camera.main.GetComponent<AudioSource>().Play();//Play win tune
            gameObject.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<ArrowKeyMovement>().enabled = false;
            gameObject.GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;//Do things so the player doesn't die or move
            gameObject.GetComponent<SpriteRenderer>().sprite = triforcePose;//Player holds up triforce
            g.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.75f, gameObject.transform.position.z);//move from OnPickup to above
            // Win waits in real time, so its delay does not depend on Time.timeScale.
            StartCoroutine("Win");
        }
    }

    private IEnumerator BowAnimation()
    {
        GameObject bow = GameObject.FindGameObjectWithTag("BowWeapon");
        // The player is frozen for the pose: velocity zeroed and movement, collider and animator
        // off. After one real second, movement, collider and animator are turned back on.
        gameObject.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        gameObject.GetComponent<ArrowKeyMovement>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<SpriteRenderer>().sprite = bowPose;
        // The bow is held 1 unit above and 0.2 left of the player's position.
        bow.transform.position = new Vector3(gameObject.transform.position.x - 0.2f, gameObject.transform.position.y + 1, gameObject.transform.position.z);
        yield return new WaitForSecondsRealtime(1);
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<ArrowKeyMovement>().enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
        Destroy(bow);
        StopCoroutine("BowAnimation");
    }

    private IEnumerator Win()
    {
        // The end screen appears 7.4 seconds of real time after the triforce pickup.
        yield return new WaitForSecondsRealtime(7.4f);
        // Canvas and Level are deactivated, not destroyed; since GameObject.Find skips inactive
        // objects, they cannot be found by name again after this.
        GameObject.Find("Canvas").SetActive(false);
        GameObject.Find("Level").SetActive(false);
        gameOverText.GetComponent<SpriteRenderer>().enabled = true;
        gameOverScreen.GetComponent<MeshRenderer>().enabled = true;
        selectHeart.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.GetComponent<StartButton>().enabled = false;
        gameObject.GetComponent<Cheats>().enabled = false;//enable all the right screen stuffs, and disable pause menu and cheats so you dont die
        Camera.main.GetComponent<AudioSource>().clip = win_game_music;
        Camera.main.GetComponent<AudioSource>().Play();//play win game sound
        // won is set only after the end screen is shown, so menu input in Update starts with the
        // screen already visible.
        won = true;
        // The camera jumps to a fixed point near the three cursor slots.
        Camera.main.GetComponent<Transform>().position = new Vector3(87.5f, 50.8f, -13.01f);
        StopCoroutine("Win");
    }
}
