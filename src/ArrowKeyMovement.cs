/*
 * Moves the player from raw arrow input on half-unit lanes and keeps four facing flags that Bomb
 * and the animator read. Before horizontal motion is allowed, the fractional part of y decides
 * whether the player snaps onto a lane or is steered vertically toward one. Vertical motion does
 * the same with x. Velocity is set in Update, and the facing trigger is set in FixedUpdate from
 * the flags.
 */
using UnityEngine;

public class ArrowKeyMovement : MonoBehaviour
{
    public float movement_speed = 4;
    private Rigidbody rb;
    public bool isFacingRight;
    public bool isFacingLeft;
    public bool isFacingUp = true;
    public bool isFacingDown;
    public bool changedDirection;
    private Animator anim; // Animator containing the animations for links various movements
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalMovement = Input.GetAxisRaw("Horizontal");
        float verticalMovement = Input.GetAxisRaw("Vertical");

        // if player is moving horizontally
        if(Mathf.Abs(horizontalMovement) > 0.00f) {

            // if player is in the middle of the second tile, stop vertical movement
            if(transform.position.y%1 > 0.85) {
                // After snapping up to the whole number, y%1 becomes 0, so the chain below falls
                // to its last branch and horizontal motion goes ahead.
                rb.position = new Vector3(rb.position.x, Mathf.Ceil(rb.position.y), rb.position.z);
                transform.position = rb.position;
                verticalMovement = 0;

            }


            // Bands of y%1 from the top: 0.75 to 0.85 steers up to the next whole unit, 0.59 to
            // 0.75 steers down to .5, 0.41 to 0.59 snaps to .5, 0.25 to 0.41 steers up to .5, 0.15
            // to 0.25 steers down, and 0.15 or less snaps down. Example: y = 3.68 gives 0.68, so
            // the player moves down until y%1 is 0.59 or less, then snaps to 3.5. For negative y,
            // % returns zero or less, so only the last branch applies.
            if(transform.position.y%1 >= 0.75) {
                horizontalMovement = 0;
                verticalMovement = 1f;

            } else if(transform.position.y%1  > 0.59) {
                horizontalMovement = 0;
                verticalMovement = -1f;

            } else if(transform.position.y%1 > 0.41) {
                rb.position = new Vector3(rb.position.x, Mathf.Floor(rb.position.y) + 0.5f, rb.position.z);
                verticalMovement = 0;

            } else if(transform.position.y%1 > 0.25) {
                horizontalMovement = 0;
                verticalMovement = 1f;

            } else if(transform.position.y%1 > 0.15) {
                horizontalMovement = 0;
                verticalMovement = -1f;

            } else {
                rb.position = new Vector3(rb.position.x, Mathf.Floor(rb.position.y), rb.position.z);
                verticalMovement = 0;
            }
        }  

       // This block also runs when the block above has turned horizontal input into a vertical
       // correction. An off-lane x can then replace that correction with a horizontal one.
       if(Mathf.Abs(verticalMovement) > 0.00f) {

            // if player is in the middle of the second tile, stop horizontal movement
            if(transform.position.x%1 > 0.85) {
                rb.position = new Vector3(Mathf.Ceil(rb.position.x), rb.position.y, rb.position.z);
                transform.position = rb.position;
                horizontalMovement = 0;

            }


            // Same bands as above, applied to x%1.
            if(transform.position.x%1 >= 0.75) {
                horizontalMovement = 1f;
                verticalMovement = 0;

            } else if(transform.position.x%1  > 0.59) {
                horizontalMovement = -1f;
                verticalMovement = 0;

            } else if(transform.position.x%1 > 0.41) {
                rb.position = new Vector3(Mathf.Floor(rb.position.x) + 0.5f, rb.position.y, rb.position.z);
                horizontalMovement = 0;

            } else if(transform.position.x%1 > 0.25) {
                horizontalMovement = 1f;
                verticalMovement = 0;

            } else if(transform.position.x%1 > 0.15) {
                horizontalMovement = -1f;
                verticalMovement = 0;

            } else {
                rb.position = new Vector3(Mathf.Floor(rb.position.x), rb.position.y, rb.position.z);
                horizontalMovement = 0;
            }
        }
            
        
        // update facing direction
        if(Mathf.Abs(horizontalMovement) > 0.0f) {
            if(horizontalMovement > 0)
            {
                 isFacingRight = true;
                  isFacingLeft = false;
                 isFacingUp = false;
               isFacingDown = false;
            } else {
                 isFacingLeft = true;
                 isFacingRight = false;
                 isFacingUp = false;
                 isFacingDown = false;
            }
            anim.SetTrigger("Moving");
        } else if(Mathf.Abs(verticalMovement) > 0.0f) {
              if(verticalMovement > 0)
            {
                 isFacingRight = false;
                  isFacingLeft = false;
                 isFacingUp = true;
               isFacingDown = false;
            } else {
                 isFacingLeft = false;
                 isFacingRight = false;
                 isFacingUp = false;
                 isFacingDown = true;
            }
            anim.SetTrigger("Moving");
        } 
        
        // The Vector2 converts to a Vector3 with z of 0, so any z velocity is cleared every frame.
        rb.velocity = new Vector2(horizontalMovement, verticalMovement) * movement_speed;
        

           
        
    }

       /// <summary>
       /// Checks the flags in the order right, left, up, down, so only one trigger fires per
       /// physics step.
       /// </summary>
       void FixedUpdate() {
        if(isFacingRight)
        {
            anim.SetTrigger("Facing_Right");
        } else if(isFacingLeft)
        {
            anim.SetTrigger("Facing_Left");
        } else if(isFacingUp)
        {
            anim.SetTrigger("Facing_Up");
        } else if(isFacingDown)
        {
            anim.SetTrigger("Facing_Down");
        }
    }
 

    
}
