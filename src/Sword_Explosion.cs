using UnityEngine;

/// <summary>
/// Explosion fragment: it flies in a set direction and after path_time seconds destroys its parent
/// along with itself.
/// </summary>
public class Sword_Explosion : MonoBehaviour
{
    Rigidbody rb;
    public Vector3 direction = new Vector3(0, 0, 0);
    public float path_time = 10;
    public float speed = 4;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // A zero direction stays zero after normalizing, so the fragment just stays still.
        direction = direction.normalized;
        rb.velocity = direction * speed;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > path_time)
        {

            // Needs a parent; destroying the parent removes all sibling fragments at once.
            Destroy(gameObject.transform.parent.transform.gameObject);
        }
    }
}
