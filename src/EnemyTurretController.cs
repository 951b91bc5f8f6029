/*
 * Watches a box volume for colliders on the player layers and, while one is inside, fires a
 * projectile at it at most once every six seconds. Each physics step refreshes the target from the
 * overlap result. The spawned projectile is aimed by passing the target's current position and the
 * muzzle position to ProjectileBehaviour.Setup.
 */
using UnityEngine;

public class EnemyTurretController : MonoBehaviour
{
    [SerializeField] private GameObject _bulletPrefab;
    [SerializeField] private Transform _shootingPoint;
    /// <summary>
    /// Seconds between shots; this value is not exposed in the Inspector.
    /// </summary>
    private float _attackCooldown = 6;
    
    [Header("DetectionBox Settings")]
    [SerializeField] private LayerMask playerLayerMask;
    [SerializeField] private Transform DetectionBoxTf;
    [SerializeField] private Vector3 DetectionBoxSize;
    [SerializeField] private Color gizmosColor;

    private Collider target;
    private Vector3 _dir = Vector3.forward;
    
    /// <summary>
    /// Starts at 0, so the first shot fires only once Time.time passes the cooldown of 6.
    /// </summary>
    private float _lastTimeAttacked;

    private void FixedUpdate()
    {
        // OverlapBox takes half extents; the gizmo draws DetectionBoxSize as the full size.
        var hits = Physics.OverlapBox(DetectionBoxTf.position, DetectionBoxSize / 2, Quaternion.identity, playerLayerMask);

        if (hits.Length == 0)
        {
            target = null;
            return;
        }
        // When several colliders overlap, only the first returned one is targeted.
        target = hits[0];
        
        if (Time.time > _lastTimeAttacked + _attackCooldown)
        {
           var bulletBehaviour = Instantiate(_bulletPrefab, _shootingPoint.position,
                Quaternion.LookRotation(_dir, Vector3.forward)).GetComponent<ProjectileBehaviour>();
            
            // A prefab without ProjectileBehaviour is still spawned, just not aimed.
            if (bulletBehaviour != null)
            {
                bulletBehaviour.Setup(target.transform.position, _shootingPoint.position);
            }

            // The cooldown restarts only when a shot is actually fired.
            _lastTimeAttacked = Time.time;
        }
    }

    private void OnDrawGizmos()
    {
        if (DetectionBoxTf != null)
        {
            Gizmos.color = gizmosColor;
            Gizmos.DrawWireCube(DetectionBoxTf.position, DetectionBoxSize);
        }
    }
}
