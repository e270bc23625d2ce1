using UnityEngine;

/// <summary>
/// Holds state for a single room; Keese.Die reads and sets keyDropped10 on the door tile that
/// carries it.
/// </summary>
public class Key10 : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where a Key is dropped when the last Keese object
    /// is killed.
    /// </summary>

    public int killCount; // track enemies killed
    /// <summary>
    /// Once set, this flag stays true, so a second last-Keese kill in this room drops no key.
    /// </summary>
    public bool keyDropped10; // track to make sure only one Key drops
}
