using UnityEngine;

/// <summary>
/// Room state holder with only data fields; no logic of its own.
/// </summary>
public class Key24 : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where a Key is dropped when the last Keese object
    /// is killed.
    /// </summary>

    public int killCount; // track number of enemies killed
    /// <summary>
    /// Set once when the key drops, and never cleared here.
    /// </summary>
    public bool keyDropped24; // track so only one key gets dropped, when all enemies are dead
}
