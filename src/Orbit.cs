/*
 * Moves this object in a circle around center on the z axis while easing its distance from center
 * toward radius, so a change in radius makes it spiral in or out.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{

    public Transform center;
    private Vector3 axis = Vector3.forward;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;

    private Vector3 desiredPosition;

    /// <summary>
    /// Snaps it straight onto the circle along its current direction from center, so a respawned
    /// object does not have to spiral in.
    /// </summary>
    void OnEnable()
    {
        /* calculate position for respawn */
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }

    void Update()
    {
        /* circular move */
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);

        /* smooth spiral move */
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        // Caps the radial correction at radiusSpeed units per second, which produces the smooth
        // spiral instead of a jump.
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
}
