/*
 * Reads player input every frame and drives PlayerController and its GunController. The mouse is
 * projected from the camera onto mouseClickLayer to aim, fire and switch gun modes. The jump key
 * and horizontal axis then set the player's state, and a jump starts only while OnGround is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputSystem : MonoBehaviour
{
    private PlayerController controller;
    public KeyCode JumpKey;

    private readonly float _raycastDistance = 100f;
    [SerializeField] private LayerMask mouseClickLayer;
    private RaycastHit hit;
    // Start is called before the first frame update
    void Awake()
    {
        // Expects to sit on a child of the PlayerController's object.
        controller = transform.parent.GetComponent<PlayerController>();
    }

    void FixedUpdate()
    {
    }

    private void _gunAttackInput()
    {
        //getting target of the raycast that start from camera(screenpoint) to place where player clicked.
        bool raycast = Physics.Raycast(controller.Camera.ScreenPointToRay(Input.mousePosition),
            out hit, _raycastDistance,mouseClickLayer); 
        
        // The gun turns toward hit.point every frame, whether or not this frame's ray hit
        // anything.
        controller.gunController.RotateGunAroundPlayer(hit.point, controller.gunController.transform.position);
        
        // Firing needs both the held button and a ray hit within 100 units, so a click on empty
        // space does nothing.
        if (Input.GetMouseButton(0) & raycast) // left click
        {
            controller.gunController.TriggerGun(hit.point);
        }

        if (Input.GetMouseButton(1)) // right click
        {
            // Holding the right button keeps cycling modes, paced by the gun's change cooldown.
            controller.gunController.ChangeWeaponMode();
        }
    }
    void Update()
    {
        _gunAttackInput();
        
        // Jump takes priority over walking. The state is overwritten every frame, so Falling and
        // Sliding are never set here.
        if (Input.GetKeyDown(JumpKey) && controller.OnGround)
        {
            // GetKeyDown is true only on the frame of the press, so holding the key jumps once.
            controller.StartJumping();
            controller.currentState = PlayerController.PlayerStates.Jumping;
        }
        else if (Input.GetAxis("Horizontal") !=0)
        {
            controller.currentState = PlayerController.PlayerStates.Walking;
        }
        else
        {
            controller.currentState = PlayerController.PlayerStates.Idle;
        }
    }
}
