/*
 * Moves the player's Rigidbody relative to the current gravity direction. The four flags on
 * PlayerGravity decide which axis is down, how the sprite is rotated and mirrored, which velocity
 * component horizontal input drives, and which way a jump pushes. DetectionSystem writes OnGround
 * on each physics step using ConfigureDirection, and InputSystem calls StartJumping. Horizontal
 * control applies only on the ground or after a chicken coin has set HasChickenLegs.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class PlayerController : MonoBehaviour
{
    [Header("Scripts")] 
    public InputSystem input;
    /// <summary>
    /// Set in Awake to the camera tagged MainCamera; InputSystem casts the mouse ray from it.
    /// </summary>
    public Camera Camera { get; private set; }
    public DetectionSystem detector;
    public AnimationController animationController;
    public PlayerGravity gravity;
    public GunController gunController;
    
    [Header("Movement Settings")]
    [SerializeField] private int speed;
    [SerializeField] private int jumpStrength;
    public bool OnGround;
    /// <summary>
    /// Once set to true it stays true, since nothing in these files clears it.
    /// </summary>
    public bool HasChickenLegs;
    
    private Rigidbody rb;
    
    [SerializeField] private GameObject characterSprite;
    
    public PlayerStates currentState;
    public enum PlayerStates
    {
        Idle,
        Walking,
        Jumping,
        Falling,
        Sliding,
    }
    
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        Camera = Camera.main;
    }

    public Vector3 ConfigureDirection()
    {     
        // The flags are checked in the order down, up, left, right; with none set, the sprite is
        // left alone and the zero vector is returned.
        if (gravity.down)
        {
            characterSprite.transform.rotation = Quaternion.Euler(0,0,0);
            return Vector3.down;
        }
        if (gravity.up)
        {
            // Every call also resets the sprite rotation, and DetectionSystem makes such a call on
            // every physics step.
            characterSprite.transform.rotation = Quaternion.Euler(180,0,0);
            return Vector3.up;
        }
        if (gravity.left)
        {
            characterSprite.transform.rotation = Quaternion.Euler(0,0,-90);
            return Vector3.left;
        }
        if (gravity.right)
        {
            characterSprite.transform.rotation = Quaternion.Euler(0,0,90);
            return Vector3.right;
        }
        return Vector3.zero;
    }
    public void StartJumping()
    {
        // Pushes against gravity, and multiplying by mass makes the speed change equal
        // jumpStrength: jumpStrength 5 and mass 2 give an impulse of 10 and a speed change of 5.
        rb.AddForce(ConfigureDirection() * -jumpStrength * rb.mass, ForceMode.Impulse);
    }

    void _horizontalMovement()
    {
        // With no input the sprite keeps the way it faces.
        if (Input.GetAxis("Horizontal") > 0)
        {
            // Mirrors by setting the sign of localScale.x with a fixed size of 0.6; up and left
            // gravity use the opposite sign from down and right for the same input.
            if (gravity.up || gravity.left)
            {
                characterSprite.transform.localScale = new Vector3(0.6f, characterSprite.transform.localScale.y, characterSprite.transform.localScale.z);
            }
            if (gravity.down || gravity.right)
            {
                characterSprite.transform.localScale = new Vector3(-0.6f,  characterSprite.transform.localScale.y,  characterSprite.transform.localScale.z);
            }
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            if (gravity.right || gravity.down)
            {
                characterSprite.transform.localScale = new Vector3(0.6f, characterSprite.transform.localScale.y, characterSprite.transform.localScale.z);
            }
            if (gravity.left || gravity.up)
            {
                characterSprite.transform.localScale = new Vector3(-0.6f,  characterSprite.transform.localScale.y,  characterSprite.transform.localScale.z);
            }
        }
        // Only the velocity component across the gravity axis is overwritten; the component along
        // gravity is kept, so falls and jumps carry on.
        if (gravity.up)
        {
            // Under upward gravity the input is negated, so speed 5 and input 1 give an x velocity
            // of -5.
            rb.velocity = new Vector3(
                -1 * speed * Input.GetAxis("Horizontal"),
                rb.velocity.y,
                rb.velocity.z);
        }
        else if (gravity.down)
        {
            rb.velocity = new Vector3(
                speed * Input.GetAxis("Horizontal"),
                rb.velocity.y,
                rb.velocity.z);
        }
        else if (gravity.left)
        {
            
            rb.velocity = new Vector3(
                rb.velocity.x,
                -1 * speed * Input.GetAxis("Horizontal"),
                rb.velocity.z);
        }
        else if (gravity.right)
        {
            rb.velocity = new Vector3(
                rb.velocity.x,
                speed * Input.GetAxis("Horizontal"),
                rb.velocity.z);
        }
    }

    private void FixedUpdate()
    {
        // In the air without chicken legs the velocity is not touched, so the player keeps its
        // current momentum.
        if (OnGround || HasChickenLegs)
        {
            _horizontalMovement();
        }
    }
}
