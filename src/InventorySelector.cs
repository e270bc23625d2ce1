using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The selector is tracked only by its exact world position matching one of the three stored
/// positions; a selector placed anywhere else is never moved by input.
/// </summary>
public class InventorySelector : MonoBehaviour {

    /// <summary>
    /// This script determines how the 3 fixed position heart icons on the left side of the HUD
    /// are displayed and where they are positioned, based on what  weapons are available for
    /// use by the player.
    /// </summary>

    public AudioClip selection_changed_sound_clip;

    private GameObject selector; // the gameObject associated with the Image component that holds 
    //  the preferred weapon heart image.
    private GameObject player; // the player
    /// <summary>
    /// These are compared with == against the selector's transform position, so they must equal
    /// where the selector image actually sits in the scene or no branch will ever match.
    /// </summary>
    private Vector3 boom_pos = new Vector3(239f, 305f, 0); // UI position of the boomerang heart.
    private Vector3 bomb_pos = new Vector3(280f, 305f, 0); // UI position of the bombs heart.
    private Vector3 bow_pos = new Vector3(320f, 305f, 0); // UI position of the arrows heart.
    private GameObject bombImage;
    private GameObject bowImage;
    private GameObject boomImage;
    private float nextStep;
    /// <summary>
    /// Input is sampled at most once per 0.1 seconds, so holding the key steps the selector about
    /// ten times a second instead of once per frame.
    /// </summary>
    private float stepTime = 0.1f;
    public Inventory inventory; // the inventory object

    void Start () {
        selector = GameObject.Find("Item Selector Image");
        player = GameObject.Find("Player");
        boomImage = GameObject.Find("Boomerang Selected");
        bombImage = GameObject.Find("Bomb Selected");
        bowImage = GameObject.Find("Bow Selected");
    }

    /// <summary>
    /// Method to check if more than 0.1 seconds have passed since the last time the method was
    /// processed. If more than 0.1 seconds have passed, check for left/right key input from the
    /// user to switch the preferred weapon heart to be displayed based on if the item is
    /// available.
    /// </summary>
    void Update () {
        // Time.time, not deltaTime, so the throttle follows scaled game time and stops advancing
        // while the time scale is zero.
        if(Time.time > nextStep) // if more than 0.1 sec have passed since last time this method was called
        {
            nextStep  = Time.time + stepTime; // time when this method will next be valid to execute
            // GetAxisRaw gives -1, 0 or 1 with no smoothing, so a single press is acted on
            // immediately.
            var hori = Input.GetAxisRaw ("Horizontal"); // A or D key (or equivalent) to move arrow on HUD

            if(hori > 0) // if right was pressed
            {

                // Moving right wraps around: boomerang goes to bombs, bombs to bow, bow back to
                // boomerang. A slot is skipped when that item is unavailable, and nothing moves
                // when neither other slot is available.
                if(selector.transform.position == boom_pos) // boomerang heart directly under selector
                {
                    // Bombs count as available only while the count is above zero, unlike the bow
                    // and boomerang, which use owned flags.
                    if(inventory.return_bombs() > 0) // if player has 1 or more bombs
                    {
                        // turn off boom image on HUD
                        boomImage.GetComponent<Image>().enabled = false;
                        // move selector down to bomb heart position
                        selector.transform.position = bomb_pos;
                        // turn on bomb image
                        bombImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(player.GetComponent<Collector>().hasBow) // if player has bow
                    {
                        // turn off boom image
                        boomImage.GetComponent<Image>().enabled = false;
                        // move selector to arrow heart
                        selector.transform.position = bow_pos;
                        // turn on bow image
                        bowImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
                else if(selector.transform.position == bomb_pos) // bomb heart under selector
                {
                    // Bow is preferred over the boomerang here because it is the next slot to the
                    // right; the boomerang is the wrap-around fallback.
                    if(player.GetComponent<Collector>().hasBow) // if player has bow
                    {
                        // turn off bomb image
                        bombImage.GetComponent<Image>().enabled = false;
                        // move selector to arrow heart
                        selector.transform.position = bow_pos;
                        // turn on bow image
                        bowImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(player.GetComponent<Collector>().hasBoomerang) // if player had boomerang
                    {
                        // turn off bomb image
                        bombImage.GetComponent<Image>().enabled = false;
                        // move selector to boomerang heart
                        selector.transform.position = boom_pos;
                        //turn on boomerang image
                        boomImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
                else if(selector.transform.position == bow_pos) // bow heart under selector
                {
                    // From the bow, moving right wraps to the boomerang first, then falls back to
                    // bombs.
                    if(player.GetComponent<Collector>().hasBoomerang) // if player has boomerang
                    {
                        // turn off bow image
                        bowImage.GetComponent<Image>().enabled = false;
                        // move selector to boomerang heart
                        selector.transform.position = boom_pos;
                        // turn on boomerang image
                        boomImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(inventory.return_bombs() > 0) // if player had at least one bomb
                    {
                        // turn off bow image
                        bowImage.GetComponent<Image>().enabled = false;
                        // move selector to bomb heart
                        selector.transform.position = bomb_pos;
                        // turn on bomb image
                        bombImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
            }
            else if(hori < 0) // if left was pressed
            {
                // Moving left runs in the reverse cycle: boomerang wraps to bow, bow goes to
                // bombs, bombs go to boomerang, with the same skipping of unavailable items.
                if(selector.transform.position == boom_pos) // boom heart under selector
                {
                    if(player.GetComponent<Collector>().hasBow) // if player had bow
                    {
                        // turn off boom image
                        boomImage.GetComponent<Image>().enabled = false;
                        // move selector to arrow heart
                        selector.transform.position = bow_pos;
                        // turn on bow image
                        bowImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(inventory.return_bombs() > 0) // if player had at least one bomb
                    {
                        // turn off boom image
                        boomImage.GetComponent<Image>().enabled = false;
                        // move selector to bomb heart
                        selector.transform.position = bomb_pos;
                        // turn on bomb image
                        bombImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
                else if(selector.transform.position == bomb_pos) // bomb heart under selector
                {
                    // From bombs, left prefers the boomerang and falls back to wrapping to the
                    // bow.
                    if(player.GetComponent<Collector>().hasBoomerang) // if player had boomerang
                    {
                        // turn off bomb image
                        bombImage.GetComponent<Image>().enabled = false;
                        // move selector to boomerang heart
                        selector.transform.position = boom_pos;
                        // turn on boomerang image
                        boomImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(player.GetComponent<Collector>().hasBow) // if player had bow
                    {
                        // turn off bomb image
                        bombImage.GetComponent<Image>().enabled = false;
                        // move selector to arrow heart
                        selector.transform.position = bow_pos;
                        // turn on arrow image
                        bowImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
                else if(selector.transform.position == bow_pos) // bow heart under selector
                {
                    // From the bow, left prefers bombs and falls back to the boomerang two slots
                    // away.
                    if(inventory.return_bombs() > 0) // if player had at least 1 bomb
                    {
                        // turn off bow image
                        bowImage.GetComponent<Image>().enabled = false;
                        // move selector to bomb heart
                        selector.transform.position = bomb_pos;
                        // turn on bomb image
                        bombImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                    else if(player.GetComponent<Collector>().hasBoomerang) // if player has boomerang
                    {
                        // turn off bow image
                        bowImage.GetComponent<Image>().enabled = false;
                        // move selector to boomerang heart
                        selector.transform.position = boom_pos;
                        // turn on boomerang image
                        boomImage.GetComponent<Image>().enabled = true;
                        // play sound effect
                        AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
                    }
                }
            }
        }
   }
}
