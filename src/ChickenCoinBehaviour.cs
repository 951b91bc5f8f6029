using UnityEngine;

public class ChickenCoinBehaviour : MonoBehaviour
{
    [SerializeField] private LayerMask _whoIsCollectingThisLayer;
    private void OnTriggerEnter(Collider other)
    {
        // Matches only when the mask holds exactly this one layer; a mask holding several layers
        // never matches.
        if ((1 << other.gameObject.layer) == _whoIsCollectingThisLayer)
        {
            if (other.gameObject.TryGetComponent(out PlayerController pc))
            {
                pc.HasChickenLegs = true;
            }
        }
    }
}
