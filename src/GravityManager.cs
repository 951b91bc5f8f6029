/*
 * Holds the list of gravity-driven objects and applies a named gravity direction to all of them at
 * once. ObjectGravity instances add themselves in Start, and GravityCollectible calls
 * ChangeGravityForObjects with one of four direction names.
 */
using System.Collections.Generic;
using UnityEngine;

public class GravityManager : MonoBehaviour
{
    PlayerGravity pG;
    /// <summary>
    /// Filled at runtime by ObjectGravity.Start; entries set in the Inspector stay as well, and a
    /// duplicate entry is called once per occurrence.
    /// </summary>
    public List<ObjectGravity> gravitationalObjects;
    // Start is called before the first frame update
    void Awake()
    {
        pG = FindObjectOfType<PlayerGravity>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeGravityForObjects(string str)
    {
        // The match is case-sensitive, and any name other than Up, Down, Right or Left leaves
        // every object unchanged.
        switch (str)
        {
            case "Up":
                // Only the force vector changes; the shared sign in CustomGravity still applies on
                // top of it.
                foreach (var t in gravitationalObjects)
                {
                    t.SetGravityToUp();
                }
                break;
            case "Down":
                foreach (var t in gravitationalObjects)
                {
                    t.SetGravityToDown();
                }
                break;
            case "Right":
                foreach (var t in gravitationalObjects)
                {
                    t.SetGravityToRight();
                }
                break;
            case "Left":
                foreach (var t in gravitationalObjects)
                {
                    t.SetGravityToLeft();
                }
                break;
        }
    }
}
