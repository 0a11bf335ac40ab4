/*
 * Controls one snail in play from the controller record that matches its configuration id. Every
 * physics step it faces the sprite along its horizontal velocity and applies movement and jump
 * impulses. While airborne it changes gravity and movement speed, and both are restored by
 * collision callbacks. Trigger callbacks teleport it between the top and bottom portals, and a
 * pair of flags stops it from bouncing straight back.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour

{

    public PlayerConfiguration playerConfiguration;

    public float movementSpeed = 3f;
    public float yBeforeCountingAsJump = 0.5f;

    public bool inAir;
    public float force;
    public Rigidbody2D rb;
    public GameObject portalTop;
    public GameObject portalBottom;
    /// <summary>
    /// Captured in Start so the airborne changes below can always return to the values set in the
    /// inspector.
    /// </summary>
    private float originalGravity;
    private float originalMovementSpeed;


    private bool portalTopActive = true;
    private bool portalBottomActive = true;
    public string pickUpName = "";

    public PlayerInput inputManager;
    public PlayerInputData input;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        originalGravity = rb.gravityScale;
        originalMovementSpeed = movementSpeed;

        inputManager = GameObject.Find("PlayerInput").GetComponent<PlayerInput>();
    }

    private void FixedUpdate()
    {
        if (rb.velocity.x > 0.1f)
        {
            // Moving right gives a negative x scale and moving left a positive one. Speeds within
            // 0.1 of zero keep the current facing.
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
         if (rb.velocity.x < -0.1f)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }

        input = inputManager.GetInputForPlayer(playerConfiguration.id);

        if (input == null)
        {
            Debug.Log("No controller found for player " + playerConfiguration.id + "!");
            return;
        }
        
        // suicide method
        if (input.circleIsPressed)
        {
            // Sets health to zero on every step the circle button is held.
            GetComponent<PlayerHealthScript>().playerHealth = 0;
        }

        // Movement
        if (input.leftStick.x != 0)
        {
            // The impulse is applied on every physics step, so holding the stick keeps adding
            // speed rather than setting a fixed speed.
            rb.AddForce(new Vector2(input.leftStick.x * movementSpeed, 0), ForceMode2D.Impulse);
        }

        // Jump
        if (inAir == false)
        {
            // A jump needs the stick pushed up past yBeforeCountingAsJump or the W key, and
            // near-zero vertical speed. Becoming airborne relies on OnCollisionExit2D with a
            // platform.
            if ((input.leftStick.y > yBeforeCountingAsJump || Input.GetKey(KeyCode.W))
                && Mathf.Abs(rb.velocity.y) < 0.05f)
            {
                rb.AddForce(new Vector2(input.leftStick.x, force), ForceMode2D.Impulse);
                inAir = false;
            }
        }
        else
        {
            if (input.leftStick.y > yBeforeCountingAsJump || Input.GetKey(KeyCode.W))
            {
                if (rb.velocity.y > 0)
                {
                    // Holding up while rising quarters gravity, for example 2 becomes 0.5, so the
                    // jump goes higher. Falling or letting go puts it back.
                    rb.gravityScale = originalGravity / 4;
                }
                else // (velocity.y < 0)
                {
                    rb.gravityScale = originalGravity;
                }
            }
            else
            {
                rb.gravityScale = originalGravity;
            }
            // In the air, sideways push drops to a fifth, for example 3 becomes 0.6, until the
            // next collision of any kind.
            movementSpeed = originalMovementSpeed / 5;
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        inAir = false;
        movementSpeed = originalMovementSpeed;

        if (collision.collider.tag == "Plr")
        {
            // The push points away from the other player and up one unit. A player 1 unit to the
            // left gives (1, 1), and the impulse is 10 times that.
            Vector2 difference = transform.position - collision.collider.transform.position;
            difference = difference + Vector2.up;
            rb.AddForce(difference * 10, ForceMode2D.Impulse);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Platform")
        {
            inAir = true;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Portal")
        {
            if (collision.name == "PortalBottom")
            {
                if (portalBottomActive == true && portalTopActive == true)
                {
                    Debug.Log("BottomCollision");
                    // Arriving at the top portal would fire its trigger, so the top portal is
                    // disabled until this snail leaves the top trigger.
                    transform.position = new Vector2(8.2f, 4f);
                    rb.AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                    portalTopActive = false;
                } 


            }
            else
            {
                if (portalTopActive == true && portalBottomActive == true)
                {
                    Debug.Log("TopCollision");
                    transform.position = new Vector2(8.2f, -3.5f);
                    rb.AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                    portalBottomActive = false;
                }
            }
        }
    }
    /// <summary>
    /// Leaving a portal's trigger turns that portal back on, ending the block set on arrival.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Portal")
        {
            if (collision.name == "PortalBottom")
            {
                portalBottomActive = true;
            }
            if (collision.name == "PortalTop")
            {
                portalTopActive = true;
            }
        }
    }
}
