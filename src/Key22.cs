using UnityEngine;

/// <summary>
/// Holds kill count and one-shot flags for a room; no logic here uses them.
/// </summary>
public class Key22 : MonoBehaviour {

    /// <summary>
    /// Variables and methods used for the room where a Key is dropped when the last Keese object
    /// is killed.
    /// </summary>

    public int killCount; // track number of enemies killed
    /// <summary>
    /// Stays true once set, blocking any further key drops for this room.
    /// </summary>
    public bool keyDropped22; // track so only one Key drops with the proper amount of Keese
    /// <summary>
    /// A one-shot guard for the trap spawn in this room.
    /// </summary>
    public bool spawned; // track so the trap to spawn only happens one time
}
