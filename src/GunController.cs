/*
 * Aims and fires the player's gun. InputSystem turns the gun toward the mouse each frame, calls
 * TriggerGun on left click and ChangeWeaponMode on right click, and each action has its own
 * cooldown. The prefab that fires is picked from _bulletPrefabs by ActiveIndex and copied into
 * _activeBulletPrefab on the next physics step.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    [SerializeField] GameObject[] _bulletPrefabs = new GameObject[10];
    [SerializeField] private GameObject _activeBulletPrefab;
    [SerializeField] private Transform _shootingPoint;
    [SerializeField] private float _triggerCooldown = 1f;
    [SerializeField] private float _changeModeCooldown = 0.2f;
    
    [SerializeField] private GameObject _gunObject;
    
   public int ActiveIndex;
    
    private float _lastTimeUsed;
    private float _lastChangeTime;
    // Start is called before the first frame update
    void Awake()
    {
        
    }

    public void RotateGunAroundPlayer(Vector3 target, Vector3 source)
    {
        if (_gunObject != null)
        {
            // The look direction is normalized from source to target, so only the direction
            // matters, not the distance.
            Quaternion rot = Quaternion.LookRotation((target - source).normalized, Vector3.forward);
            rot *= Quaternion.Euler(0,-90,0);
            _gunObject.transform.rotation = rot;
        }
    }
    
    public void TriggerGun(Vector3 target)
    {
        // With a 1 second cooldown, holding the button fires about once per second; before the
        // first shot _lastTimeUsed is 0.
        if (Time.time > _lastTimeUsed + _triggerCooldown)
        {
            var projectile = Instantiate(_activeBulletPrefab, _shootingPoint.position,
                Quaternion.LookRotation(target - _shootingPoint.position, Vector3.forward));

            var projectileBehaviour = projectile.GetComponent<ProjectileBehaviour>();
            if (projectileBehaviour != null)
            {
                // The projectile then travels from the muzzle toward the target point along a
                // fixed straight line.
                projectileBehaviour.Setup(target, _shootingPoint.position); 
            }

            _lastTimeUsed = Time.time;
        }
    }

    public void ChangeWeaponMode()
    {
        if (Time.time > _lastChangeTime + _changeModeCooldown)
        {
            // Cycles 0, 1, 2, 3, 4 and back to 0, at most once per 0.2 seconds while the button is
            // held.
            ActiveIndex++;
            if (ActiveIndex > 4)
            {
                ActiveIndex = 0;
            }
            _lastChangeTime = Time.time;
        }
    }

    private void FixedUpdate()
    {
        // Index 4 never picks a prefab because it is reset to 0 here, so in practice only slots 0
        // to 3 fire.
        if (ActiveIndex < 4)
        {
            _activeBulletPrefab = _bulletPrefabs[ActiveIndex];
        }
        else
        {
            ActiveIndex = 0;
        }
    }
}
