/*
 * A gravity body that registers itself with the scene's GravityManager in Start so gravity pickups
 * can redirect it.
 */
using UnityEngine;

public class ObjectGravity : CustomGravity
{
    GravityManager gm;
    private void Start()
    {
        gm = FindObjectOfType<GravityManager>();
        gm.gravitationalObjects.Add(this);
    }
}
