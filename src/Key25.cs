using UnityEngine;

/// <summary>
/// Room state holder with only data fields; no logic of its own.
/// </summary>
public class Key25 : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where a Key is dropped when the last Keese object
    /// is killed.
    /// </summary>

    public int killCount; // count of enemies killed
    /// <summary>
    /// Set once when the key drops, and never cleared here.
    /// </summary>
    public bool keyDropped25; // track to make sure only one Key gets dropped
}
