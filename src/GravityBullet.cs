/*
 * A projectile that, on hitting a damageable collider, sets that body's gravity to the direction
 * chosen by its Inspector flags. The flags are tested in the order Up, Down, Left, Right, and only
 * the first true one applies; with none set the hit changes nothing. A player gets both a new
 * force vector and a matching set of direction flags, while an object with ObjectGravity gets only
 * the new vector.
 */
using UnityEngine;

public class GravityBullet : ProjectileBehaviour
{
    [SerializeField] private bool Up;
    [SerializeField] private bool Down;
    [SerializeField] private bool Left;
    [SerializeField] private bool Right;
    public override void OnHit(Collider coll)
    {
        if (coll.TryGetComponent<PlayerController>(out PlayerController pc))
        {
          if (Up)
          {
              pc.gravity.SetGravityToUp();
              // The player's flags are set by hand here because the SetGravityTo methods change
              // only the force, and PlayerController reads the flags for movement, jumping and
              // ground checks.
              pc.gravity.up = true;
              pc.gravity.down = false;
              pc.gravity.left = false;
              pc.gravity.right = false;
          }
          else if (Down)
          {
              pc.gravity.SetGravityToDown();
              pc.gravity.up = false;
              pc.gravity.down = true;
              pc.gravity.left = false;
              pc.gravity.right = false;
          }
          else if (Left)
          {
              pc.gravity.SetGravityToLeft();
              pc.gravity.up = false;
              pc.gravity.down = false;
              pc.gravity.left = true;
              pc.gravity.right = false;
          }
          else if (Right)
          {
              pc.gravity.SetGravityToRight();
              pc.gravity.up = false;
              pc.gravity.down = false;
              pc.gravity.left = false;
              pc.gravity.right = true;
          }
        }
        else if (coll.TryGetComponent<ObjectGravity>(out ObjectGravity og))
        {
            
            // A collider that holds a PlayerController never reaches this branch, even if it also
            // has ObjectGravity.
            if (Up)
            {
                og.SetGravityToUp();
            }
            else if (Down)
            {
                og.SetGravityToDown();
            }
            else if (Left)
            {
                og.SetGravityToLeft();
            }
            else if (Right)
            {
                og.SetGravityToRight();
            }
        }
    }
}
