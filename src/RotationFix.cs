using UnityEngine;

/// <summary>
/// Pins the first child's world rotation every frame so the sprite ignores the parent's turning.
/// </summary>
public class RotationFix : MonoBehaviour
{
    private Transform child;
    void Start()
    {
        // Needs at least one child, or Start throws.
        child = this.transform.GetChild(0).GetComponent<Transform>();
    }

    void Update()
    {
        child.eulerAngles = new Vector3(0, 180, 0); // WallMasters don't rotate and it looks weird
    }
}
