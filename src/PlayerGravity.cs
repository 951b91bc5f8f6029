/*
 * Adds direction flags to CustomGravity, which PlayerController reads for movement, jumps and
 * ground checks.
 */
using UnityEngine;

public class PlayerGravity : CustomGravity
{
    public bool down;
    public bool up;
    public bool right;
    public bool left;

    private void Start()
    {
        // Start runs after the Awake calls, so the shared sign reset there is already in place.
        DetermineGravityDirection();
    }

    public void DetermineGravityDirection()
    {        
        // The flags come from the sign of gravityForce times the shared direction, with y checked
        // before x, and if both are zero the flags stay as they were. Example: direction -1 and
        // force (9.81, 0, 0) give y 0 and x -9.81, so only left is set.
        if (direction * gravityForce.y > 0)
        {
            down = false;
            up = true;
            right = false;
            left = false;
        }
        else if (direction * gravityForce.y < 0)
        {
            down = true;
            up = false;
            right = false;
            left = false;
        }
        else if (direction * gravityForce.x > 0)
        {
            down = false;
            up = false;
            right = true;
            left = false;
        }
        else if(direction * gravityForce.x < 0)
        {
            down = false;
            up = false;
            right = false;
            left = true;
        }
    }
}
