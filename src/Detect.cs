using UnityEngine;

/// <summary>
/// A sensor trigger under a spike trap that launches the parent's Rigidbody at the player.
/// </summary>
public class Detect : MonoBehaviour
{
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInParent<Rigidbody>();
    }

    //detect if the player is on the same x or y axis as the spike trap, and move spike trap in that direction at 7 m/s until hitting wall
    private void OnTriggerEnter(Collider other)
    {
        // The sensor does nothing while the parent Spike is resetting.
        if(!GetComponentInParent<Spike>().resetting)
        {
            if (other.tag == "Player")
            {
                // The sensor turns itself off, so each trip starts one charge.
                GetComponent<BoxCollider>().enabled = false;
                GetComponentInParent<Spike>().tripped = true;//tell spike in parent that its been tripped
                // The trap charges along the axis with the larger gap. With the trap at (0,0) and
                // the player at (3,1), it gets (7,0). When the gaps are equal, the trap is marked
                // tripped but gets no velocity.
                if(Mathf.Abs(rb.transform.position.x - other.transform.position.x) > Mathf.Abs(rb.transform.position.y - other.transform.position.y))//if x is larger than y
                {
                    if(rb.transform.position.x < other.transform.position.x)//and spike is to the left, velocity in the right (7, 0)
                    {
                        rb.velocity = new Vector2(7, 0);
                    }
                    else//and spike is to the right, velocity to the left (-7,0)
                    {
                        rb.velocity = new Vector2(-7, 0);
                    }
                }
                else if(Mathf.Abs(rb.transform.position.x - other.transform.position.x) < Mathf.Abs(rb.transform.position.y - other.transform.position.y))//if y is larger than x
                {
                    if (rb.transform.position.y < other.transform.position.y)//and spike is below, velocity is up (0,7)
                    {
                        rb.velocity = new Vector2(0, 7);
                    }
                    else//and spike is above, velocity is down (0,-7)
                    {
                        rb.velocity = new Vector2(0, -7);
                    }
                }
            }
        }
    }
}
