/*
 * Moves a spawned projectile in a straight line at constant speed until its lifetime ends, and
 * passes colliders on DamageableMask layers to OnHit, which subclasses override. Setup must be
 * called after spawning to give it a direction.
 */
using UnityEngine;

public class ProjectileBehaviour : MonoBehaviour
{
    private Rigidbody _rigidbody;
    private Vector3 _direction = Vector3.zero;
     [SerializeField] protected float BulletSpeed = 500;
    [SerializeField] protected LayerMask DamageableMask;
    
    [SerializeField] private float _bulletLifeTime = 10;
    private float _spawnTime;
    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // Awake runs during Instantiate, so the lifetime counts from the moment of spawning.
        _spawnTime = Time.time;
    }

    public void Setup(Vector3 target, Vector3 shootingPoint)
    {
        // If the target equals the shooting point, the result is the zero vector and the
        // projectile stays still.
        _direction = Vector3.Normalize(target - shootingPoint);
    }

    public virtual void OnHit(Collider coll)
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // The bit for the other object's layer is tested against the mask, the same way
        // ChickenCoinBehaviour does it.
        if ((DamageableMask & (1 << other.gameObject.layer)) != 0)
        {
            OnHit(other);
        }
    }

    private void Update()
    {
        if (gameObject == null)
        {
            return;
        }

        if (Time.time > _spawnTime + _bulletLifeTime)
        {
            if(gameObject != null)
                Destroy(gameObject);
            return;
        }
            // Velocity is reassigned every frame, which overrides gravity and collision changes;
            // at speed 500 the projectile covers 500 units per second.
            _rigidbody.velocity = _direction * BulletSpeed;
    }
}
