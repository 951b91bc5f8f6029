/*
 * A trigger pickup that changes gravity for the player and for every object registered with the
 * GravityManager when an object on layer 6 enters. The first true flag in the order up, down,
 * right, left, reverse is applied. Reverse instead flips the shared sign in CustomGravity, which
 * affects every gravity body. The player's direction flags are then recomputed from its new force
 * and sign.
 */
using UnityEngine;

public class GravityCollectible : MonoBehaviour
{
    [SerializeField] private bool up;
    [SerializeField]private bool down;
    [SerializeField]private bool left;
    [SerializeField]private bool right;
    [SerializeField]private bool reverse;

    PlayerGravity pg;
    GravityManager gm;
    
    void Start()
    {
        // Each lookup takes one instance from the scene, and both must exist before the pickup is
        // entered.
        gm = FindObjectOfType<GravityManager>();
        pg = FindAnyObjectByType<PlayerGravity>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 6) // check if it can be picked up
        {
            if (up)
            {
                pg.SetGravityToUp();
                // The string must match a case in ChangeGravityForObjects exactly.
                gm.ChangeGravityForObjects("Up");
            }
            else if (down)
            {
                pg.SetGravityToDown();
                gm.ChangeGravityForObjects("Down");
            }
            else if (right)
            {
                pg.SetGravityToRight();
                gm.ChangeGravityForObjects("Right");
            }
            else if (left)
            {
                pg.SetGravityToLeft();
                gm.ChangeGravityForObjects("Left");
            }
            else if (reverse)
            {
                CustomGravity.ChangeDirectionToOpposite();
            }

            // This runs even when no flag is set, and then only refreshes the flags from unchanged
            // values.
            pg.DetermineGravityDirection();
        }
    }
}
