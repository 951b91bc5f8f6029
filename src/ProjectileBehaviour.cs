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
        // The lifetime is measured from creation, not from Setup.
        _spawnTime = Time.time;
    }

    public void Setup(Vector3 target, Vector3 shootingPoint)
    {
        _direction = Vector3.Normalize(target - shootingPoint);
    }

    public virtual void OnHit(Collider coll)
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Matches only a single-layer mask that equals the collider's layer.
        if ((1 << other.gameObject.layer) == DamageableMask)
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

        // Expiry is checked before moving, so an expired bullet is never moved again.
        if (Time.time > _spawnTime + _bulletLifeTime)
        {
            if(gameObject != null)
                Destroy(gameObject);
            return;
        }
            // Sets speed each frame from deltaTime, so the speed depends on frame time; e.g. 500
            // at 60 fps gives about 8.3 units per second.
            _rigidbody.velocity = _direction * BulletSpeed * Time.deltaTime;
    }
}
