using UnityEngine;

/// <summary>
/// Holds only a flag for a room that adds an extra Keese; this class does nothing with it.
/// </summary>
public class KeeseSpawned : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where an extra Keese is spawned when a Key is
    /// dropped, after all of the original enemies are defeated.
    /// </summary>

    public bool keeseSpawned; // bool to check if the added Keese was added or not yet
}
