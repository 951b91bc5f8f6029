/*
 * Follows the first PlayerController found at Start and keeps a fixed offset from it.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 0.125f;
    void Start()
    {
        target = FindObjectOfType<PlayerController>().transform;
    }

    private void FixedUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;
            // Each physics step moves a fixed fraction of the remaining gap: at 0.125, a camera 8
            // units away moves 1 unit.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;
        }
    }
}
