/*
 * Opens and closes the inventory panel with the Return key. Opening freezes and hides the player,
 * hands input to InventorySelector, and slides the ScorePanel 305 units down. Closing slides the
 * panel back and equips the weapon whose Selected image is showing, disabling the other two. While
 * a shift flag is set, Update starts a one-step shift coroutine every frame. After three real-time
 * seconds, Timer snaps the panel into place and finishes the switch, while Timer2 restores accept
 * at the same moment. The item selector blinks yellow the whole time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public Inventory inventory;
    
    private GameObject gui;
    private float i;
    private float j;
    private GameObject player;
    private Vector3 dest;
    private Vector3 home;
    private bool shiftingDown;
    private bool shiftingUp;
    private bool shifted;
    private GameObject selector;
    /// <summary>
    /// Screen positions of the boomerang, bomb and bow slots; the selector jumps to one of them
    /// when the panel finishes opening.
    /// </summary>
    Vector3 boom_pos = new Vector3(239, 305, 0);
    Vector3 bomb_pos = new Vector3(280, 305, 0);
    Vector3 bow_pos = new Vector3(320, 305, 0);
    private GameObject bombInInventoryImage;
    private Color originalColor;
    private Color originalSelectorColor;
    private Vector2 originalVelocity;
    float nextStep;
    bool highlighted;
    /// <summary>
    /// Blink half-period: the selector swaps between yellow and its original color every 0.075 s.
    /// </summary>
    float stepTime = 0.075f;
    /// <summary>
    /// Cleared on every accepted Return press and set again only by Timer2, so presses during the
    /// three-second slide are ignored.
    /// </summary>
    private bool accept = true;
    private float rate = .045f;

    // Start is called before the first frame update
    void Start()
    {
        gui = GameObject.Find("ScorePanel");
        player = GameObject.Find("Player");
        selector = GameObject.Find("Item Selector Image");
        // Open position is 305 units below the start, and the start is kept in home for the way
        // back.
        dest = new Vector3(gui.transform.position.x, gui.transform.position.y - 305, gui.transform.position.z);
        home = gui.transform.position;
        // Saved so closing the menu can restore the tint after it is set to Color.clear, and the
        // velocity after it is zeroed.
        originalColor = player.GetComponent<SpriteRenderer>().material.color;
        originalSelectorColor = selector.GetComponent<Image>().color;
        originalVelocity = player.GetComponent<Rigidbody>().velocity;
        bombInInventoryImage = GameObject.Find("Bomb In Inventory");
    }

    // Update is called once per frame
    void Update()
    {
        // nextStep starts at 0, so the first frame toggles at once.
        if (Time.time > nextStep)
        {
            nextStep = Time.time + stepTime;
            if (highlighted)
            {
                selector.GetComponent<Image>().color = originalSelectorColor;
                highlighted = false;
            }
            else
            {
                selector.GetComponent<Image>().color = Color.yellow;
                highlighted = true;
            }
        }
        if (Input.GetKeyDown("return"))
        {
            // Opens only from the fully closed state with no upward slide running.
            if (!shifted && !shiftingUp & accept)
            {
                player.GetComponent<Collider>().enabled = false;
                player.GetComponent<ArrowKeyMovement>().enabled = false;
                player.GetComponent<InventorySelector>().enabled = true;
                // Zero velocity and a clear material halt and hide the player while the menu is
                // up; Timer restores both when closing.
                player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
                player.GetComponent<SpriteRenderer>().material.color = Color.clear;
                shiftingDown = true;
                accept = false;
                i = 0;
                // Both wait the same 3 s, so the slide completes and input is accepted again
                // together.
                StartCoroutine("Timer");
                StartCoroutine("Timer2");
            }
            // Closing requires the panel fully open; only Timer sets shifted.
            if (shifted && !shiftingDown && accept)
            {
                shiftingUp = true;
                accept = false;
                j = 0;
                StartCoroutine("Timer");
                StartCoroutine("Timer2");
            }
        }
        // A new one-step ShiftGUIDown is started every frame this flag is set, so the slide
        // advances once per frame.
        if (shiftingDown)
        {
            StartCoroutine("ShiftGUIDown");
        }
        if (shiftingUp)
        {
            StartCoroutine("ShiftGUIUp");
        }
    }

    IEnumerator ShiftGUIDown()
    {
        // Each call adds deltaTime × 0.045 to i and lerps from the current position toward dest by
        // i. At 60 fps, i grows about 0.00075 per frame and reaches about 0.135 after three
        // seconds. Because each step covers a growing share of the remaining distance, the panel
        // is practically at dest well before Timer snaps it there.
        if (i < 1)
        {
            i += Time.deltaTime * rate;
            gui.transform.position = Vector3.Lerp(gui.transform.position, dest, i);
            yield return null;
        }
    }

    IEnumerator ShiftGUIUp()
    {
        // Counterpart of ShiftGUIDown that heads toward home; Timer sets the exact home position
        // afterward.
        if (j < 1)
        {
            i += Time.deltaTime * rate;
            gui.transform.position = Vector3.Lerp(gui.transform.position, home, i);
            yield return null;
        }
    }

    IEnumerator Timer2()
    {
        yield return new WaitForSecondsRealtime(3.0f);
        accept = true;
        StopCoroutine("Timer2");
    }

    IEnumerator Timer()
    {
        yield return new WaitForSecondsRealtime(3.0f);
        // The Return branches never let shiftingDown and shiftingUp be set together, so at most
        // one of the blocks below runs.
        if (shiftingDown)
        {
            StopCoroutine("ShiftGUIDown");
            gui.transform.position = dest;
            shifted = true;
            shiftingDown = false;
            // The default choice on opening follows a fixed priority: boomerang if owned, else
            // bombs if the count is above zero, else the bow. With none of these, the Selected
            // images keep their previous state.
            if (player.GetComponent<Collector>().hasBoomerang)
            {
                selector.transform.position = boom_pos;
                GameObject.Find("Bomb Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Bow Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Boomerang Selected").GetComponent<Image>().enabled = true;
            }
            else if (inventory.return_bombs() > 0)
            {
                selector.transform.position = bomb_pos;
                bombInInventoryImage.GetComponent<Image>().enabled = true;
                GameObject.Find("Boomerang Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Bow Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Bomb Selected").GetComponent<Image>().enabled = true;
            }
            else if (player.GetComponent<Collector>().hasBow)
            {
                selector.transform.position = bow_pos;
                GameObject.Find("Boomerang Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Bomb Selected").GetComponent<Image>().enabled = false;
                GameObject.Find("Bow Selected").GetComponent<Image>().enabled = true;
            }
            i = 0;
        }
        if (shiftingUp)
        {
            StopCoroutine("ShiftGUIUp");
            gui.transform.position = home;
            shifted = false;
            shiftingUp = false;
            j = 0;
            // The visible Selected image decides what is equipped. Each branch turns off the other
            // two weapon scripts and their UI icons before enabling its own.
            if (GameObject.Find("Boomerang Selected").GetComponent<Image>().enabled)
            {
                if (player.GetComponent<Bow>().enabled)
                {
                    player.GetComponent<Bow>().enabled = false;
                    GameObject.Find("Bow UI").GetComponent<Image>().enabled = false;
                }
                if (player.GetComponent<Bomb>().enabled)
                {
                    player.GetComponent<Bomb>().enabled = false;
                    GameObject.Find("Bomb UI").GetComponent<Image>().enabled = false;
                }
                player.GetComponent<Boomerang>().enabled = true;
                GameObject.Find("Boomerang UI").GetComponent<Image>().enabled = true;
            }
            else if (GameObject.Find("Bow Selected").GetComponent<Image>().enabled)
            {
                if (player.GetComponent<Bomb>().enabled)
                {
                    player.GetComponent<Bomb>().enabled = false;
                    GameObject.Find("Bomb UI").GetComponent<Image>().enabled = false;
                }
                if (player.GetComponent<Boomerang>().enabled)
                {
                    player.GetComponent<Boomerang>().enabled = false;
                    GameObject.Find("Boomerang UI").GetComponent<Image>().enabled = false;
                }
                GameObject.Find("Bow UI").GetComponent<Image>().enabled = true;
                player.GetComponent<Bow>().enabled = true;
            }
            else if (GameObject.Find("Bomb Selected").GetComponent<Image>().enabled)
            {
                if (player.GetComponent<Bow>().enabled)
                {
                    player.GetComponent<Bow>().enabled = false;
                    GameObject.Find("Bow UI").GetComponent<Image>().enabled = false;
                }
                if (player.GetComponent<Boomerang>().enabled)
                {
                    player.GetComponent<Boomerang>().enabled = false;
                    GameObject.Find("Boomerang UI").GetComponent<Image>().enabled = false;
                }
                player.GetComponent<Bomb>().enabled = true;
                GameObject.Find("Bomb UI").GetComponent<Image>().enabled = true;
            }
            // Hands control back: the collider, movement, saved velocity and saved tint return,
            // and InventorySelector is switched off.
            player.GetComponent<Collider>().enabled = true;
            player.GetComponent<InventorySelector>().enabled = false;
            player.GetComponent<ArrowKeyMovement>().enabled = true;
            player.GetComponent<Rigidbody>().velocity = originalVelocity;
            player.GetComponent<SpriteRenderer>().material.color = originalColor;
        }
        StopCoroutine("Timer");
    }
}
