/*
 * Runs a spike trap's return trip. After the public tripped flag is set, Update turns off two
 * child colliders. The next trigger contact sends the Rigidbody back toward its start at speed 2,
 * along the axis it has strayed furthest. Once it comes within 0.2 units of the start, Update
 * snaps it home and turns every collider back on. The flags tripped, waited, moving and resetting
 * carry this cycle between Update and OnTriggerEnter.
 */
using UnityEngine;

public class Spike : MonoBehaviour
{
    private Vector3 startingPos;
    public bool resetting = false;
    public bool tripped = false;
    private bool moving = false;
    private bool waited = false;
    // Start is called before the first frame update
    void Start()
    {
        startingPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (tripped)
        {
            // waited is set only here, so at least one Update must run after tripping before a
            // contact can start the return.
            waited = true;
        }
        if (tripped && !moving)
        {
            BoxCollider[] list = GetComponentsInChildren<BoxCollider>();
            // Needs at least four BoxColliders on this object and its children; only indices 2 and
            // 3 are switched off.
            for(int i = 2; i < 4; i++)
            {
                list[i].enabled = false;
            }
            
            moving = true;
        }
        // A 0.2 band is used instead of an exact match because the body moves in discrete physics
        // steps and could pass the start point without ever equalling it.
        if(resetting && (Vector3.Distance(transform.position, startingPos) < .2f))
        {
            gameObject.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
            gameObject.transform.position = startingPos;
            resetting = false;
            BoxCollider[] list = GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider t in list)
            {
                t.enabled = true;
            }
            // Clearing moving and waited re-arms the trap, so the next trip can disable the
            // colliders again.
            moving = false;
            waited = false;
        }
    }

    void OnTriggerEnter (Collider other)
    {
        if (tripped && waited)
        {
            // Example: start (3, 3) and current position (5, 3.5) give |dx| 2 > |dy| 0.5, with x
            // right of start, so velocity becomes (-2, 0). If |dx| equals |dy|, neither branch
            // runs and the velocity stays as it was, but resetting is still set.
            if (Mathf.Abs(transform.position.x - startingPos.x) > Mathf.Abs(transform.position.y - startingPos.y))
            {
                if (transform.position.x < startingPos.x)
                {
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector2(2, 0);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector2(-2, 0);
                }
            }
            else if (Mathf.Abs(transform.position.x - startingPos.x) < Mathf.Abs(transform.position.y - startingPos.y) )
            {
                if (transform.position.y < startingPos.y)
                {
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector2(0, 2);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector2(0, -2);
                }
            }
            resetting = true;

            tripped = false;
        }
    }
}
