using System.Collections.Generic;
using UnityEngine;

public class EECS494FunBallController : MonoBehaviour
{
    private Rigidbody rb;
    public delegate void VoidFunctionCollisionParam(Collision coll);
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    public float acceleration = 1;

    // Start is called before the first frame update
    void Awake()
    {
        // The Rigidbody is fetched in Awake, so rb is set before any Start or Update runs.
        rb = GetComponent<Rigidbody>();
    }

    void Start()
    {
        // freeze only the z position.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }
    // Update is called once per frame
    void Update()
    {
        // At full tilt, input adds acceleration per second: with 1, holding right for a second
        // adds about 1 to x velocity.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Callbacks run in list order on each collision. They must not change the list, because
        // foreach over a modified List throws.
        foreach(VoidFunctionCollisionParam cb in collision_callbacks)
        {
            cb(collision);
        }
    }
}
