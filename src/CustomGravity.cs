/*
 * Replaces built-in gravity with a constant acceleration applied to the Rigidbody on every physics
 * step. The vector is gravityForce, which the SetGravityTo methods overwrite, scaled by
 * gravityStrength and by a static sign shared by every instance, so one call to
 * ChangeDirectionToOpposite flips gravity for all of them at once.
 */
using UnityEngine;

public class CustomGravity : MonoBehaviour
{
    public float gravityStrength = 1.0f;
    public Vector3 gravityForce = new Vector3(0, -9.81f, 0);
    
    public static float direction = 1f;
    private Rigidbody rb;

    private void Awake()
    {
        // Each instance's Awake sets the shared sign back to 1, so a loaded scene starts with
        // unflipped gravity.
        direction = 1f;
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Example: direction -1, force (0, -9.81, 0) and strength 1 give (0, 9.81, 0), which
        // pushes upward; ForceMode.Acceleration ignores mass.
        rb.AddForce((direction * gravityForce) * gravityStrength, ForceMode.Acceleration);
    }

    public static void ChangeDirectionToOpposite()
    {
        direction = direction * -1;
    }

    public void SetGravityToRight()
    {
        gravityForce = new Vector3(9.81f, 0, 0);
    }

    public void SetGravityToLeft()
    {
        gravityForce = new Vector3(-9.81f, 0, 0);
    }

    public void SetGravityToUp()
    {
        gravityForce = new Vector3(0, 9.81f, 0);
    }

    public void SetGravityToDown()
    {
        gravityForce = new Vector3(0, -9.81f, 0);
    }
}
