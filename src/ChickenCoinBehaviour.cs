/*
 * When a collider on one of the chosen layers enters this trigger and carries a PlayerController,
 * it grants chicken legs, which lets that player steer while airborne.
 */
using UnityEngine;

public class ChickenCoinBehaviour : MonoBehaviour
{
    [SerializeField] private LayerMask _whoIsCollectingThisLayer;
    private void OnTriggerEnter(Collider other)
    {
        // Shifting 1 by the layer index gives that layer's bit, so layer 6 is tested as mask & 64.
        if ((_whoIsCollectingThisLayer & (1 << other.gameObject.layer)) != 0)
        {
            if (other.gameObject.TryGetComponent(out PlayerController pc))
            {
                pc.HasChickenLegs = true;
            }
        }
    }
}
