using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Enter first switches to the mode screen, Shift toggles the heart between the two modes, and
/// Enter after a short delay loads the chosen scene.
/// </summary>
public class MenuInput : MonoBehaviour {

    /// <summary>
    /// Handles the title screen input: switching from the opening screen to the mode selection
    /// and loading the scene of the selected game mode.
    /// </summary>

    public Sprite selectionScreen;
    public AudioClip selection_changed_sound_clip;

    private Vector3 pos1;
    private Vector3 pos2;
    private GameObject selectHeart;
    private bool selecting = false;
    private bool transitioned = false;

	/// <summary>
	/// Forces a 450×385 fullscreen resolution before any Start runs.
	/// </summary>
	void Awake () {
        // set game window size
        Screen.SetResolution(450, 385, true);        
	}
	
	void Start () {
        // heart position in story mode
        pos1 = new Vector3(-3.5f, 0, 0);
        // heart position in survival mode
        pos2 = new Vector3(-5f, -2.23f, 0f);
        selectHeart = GameObject.Find("Select Heart");
	}
	
	void Update () {
        // if ready to transition from opening, trigger transition
        if(Input.GetKeyDown(KeyCode.Return) && !selecting)
        {
            // disable background swap attached to menu board
            gameObject.GetComponent<BackgroundSwap>().enabled = false;
            // turn off water
            GameObject.Find("Wave 1").SetActive(false);
            // GameObject.Find only returns active objects, so this block must run only once;
            // selecting guards it.
            GameObject.Find("Wave 2").SetActive(false);
            GameObject.Find("Cresting Wave").SetActive(false);
            // switch images
            gameObject.GetComponent<SpriteRenderer>().sprite = selectionScreen;
            // turn on selection heart copy
            selectHeart.GetComponent<SpriteRenderer>().enabled = true;
            selecting = true;
            // Without this delay, the same Enter press would also count as the selection below.
            // Transitioned is still false on this frame, so the press is not acted on twice.
            StartCoroutine("Pause");
        }

        // input from user to register selection of the game mode
        if(Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
        {
            // if transitioned check keys to determine where heart should be
            if(transitioned)
            {
                // Any heart position other than pos1 counts as the second choice, so the first
                // toggle always goes to pos2.
                if (selectHeart.transform.position == pos1)
                {
                    selectHeart.transform.position = pos2;
                }
                else
                {
                    selectHeart.transform.position = pos1;
                }
                // play selection sound
                AudioSource.PlayClipAtPoint(selection_changed_sound_clip, Camera.main.transform.position);
            }
        }

        // selection has been made so load next scene based off of selection
        if(Input.GetKeyDown(KeyCode.Return) && transitioned)
        {
            // The heart's exact position decides the scene: pos1 loads story mode, and any other
            // position loads survival.
            if(selectHeart.transform.position == pos1)
            {
                SceneManager.LoadScene("Garnono_Zelda");
            }
            else
            {
                SceneManager.LoadScene("SurvivalMode");
            }
        }
	}

    /// <summary>
    /// Method to be used to delay the transition chances of the player to enter a selection
    /// </summary>
    /// <returns>IEnumerator to be used in an iterator object by the coroutine</returns>
    IEnumerator Pause()
    {
        // wait before user can select
        yield return new WaitForSecondsRealtime(0.5f);
        // From here on, Enter loads a scene and Shift moves the heart.
        transitioned = true;
        StopCoroutine("Pause");
    }
}
