using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Eases the HUD toward an on-screen or off-screen anchored position, toggled with Space.
/// </summary>
public class LerpToDesiredUIPosition : MonoBehaviour {

    /// <summary>
    /// This script handles how the HUD moves when it is shown or hidden.
    /// </summary>

    public float ease_factor = 0.1f; // set animation speed

    private RectTransform rt; // the element position within the Canvas
    private bool hidden = false; // bool to track if hidden or not

    void Start () {
        rt = GetComponent<RectTransform>();
    }

    void Update () {
        // Input is read before the target is computed, so a toggle takes effect in the same frame.
        ProcessControls();
        // A 0,0 Vector2 means the HUD stays at its default position
        Vector2 desired_position = Vector2.zero;
        if (hidden) // if hidden the HUD will be moved over to the left to go out of view
        {
            // The HUD is slid 272 UI units to the left so that it leaves the view.
            desired_position.x = -272; // HUD will be off the screen in this move over
            desired_position.y = 0;
        }
        // the following line of code calculates how close the current position is to the next
        // spot and adds the moving distance needed to complete the transition between positions.
        rt.anchoredPosition += (desired_position - rt.anchoredPosition) * ease_factor;
    }

    /// <summary>
    /// Method to check for the input from the space key, which toggles the HUD between shown
    /// and hidden.
    /// </summary>
    void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space)) { hidden = !hidden; }
    }    
}
