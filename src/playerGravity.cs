using UnityEngine;

public class playerGravity : MonoBehaviour
{
    public Transform gravitySource; // The pivot point or source of gravity (e.g., the rotating wall)
    public float gravityStrength = 10f;
    public float surfaceCheckDistance = 0.8f; // Distance to check for the surface

    private Rigidbody rb;

    /// <summary>
    /// Needs a Rigidbody on this object; rb stays null otherwise.
    /// </summary>
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        ApplyCustomGravity();
    }

    private void ApplyCustomGravity()
    {
        // Calculate the direction from the player to the pivot or gravity source
        Vector3 gravityDirection = (gravitySource.position - transform.position).normalized;

        // Apply gravity in the direction of the pivot or gravity source
        rb.AddForce(gravityDirection * gravityStrength, ForceMode.Acceleration);
    }
}
