/*
 * On each physics step it casts a ray from this object along the player's current gravity
 * direction and stores in PlayerController.OnGround whether ground was hit within 2 units.
 */
using UnityEngine;

public class DetectionSystem : MonoBehaviour
{
    private PlayerController _playerController;
    [SerializeField] private LayerMask _groundLayer;
    private float _raycastDistance = 2f;
    // Start is called before the first frame update
    void Awake()
    {
        // Requires the parent object to hold the PlayerController.
        _playerController = transform.parent.GetComponent<PlayerController>();
    }

    void FixedUpdate()
    {
        _playerController.OnGround = Physics.Raycast(transform.position, _playerController.ConfigureDirection(),_raycastDistance, _groundLayer);
       
    }
}
