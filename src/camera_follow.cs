using UnityEngine;

public class camera_follow : MonoBehaviour
{
    public Transform player; // Reference to the player's transform
    public Vector3 offset = new Vector3(0, 5, -10); // The offset from the player
    public float smoothSpeed = 0.125f; // Speed for smooth following
    public float rotationSmoothSpeed = 5f; // Speed for smooth rotation

    private Vector3 velocity = Vector3.zero; // Used for SmoothDamp

    /// <summary>
    /// LateUpdate follows the player after its own Update movement, avoiding one frame of lag.
    /// </summary>
    void LateUpdate()
    {
        if (player == null)
        {
            Debug.LogWarning("Player Transform not assigned!");
            return;
        }

        // Calculate target position based on player's position and an offset
        Vector3 targetPosition = player.position + offset;

        // Smoothly move the camera to the target position
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothSpeed);

        // Calculate target rotation to look at the player
        Quaternion targetRotation = Quaternion.LookRotation(player.position - transform.position);

        // Smoothly rotate the camera to match the target rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSmoothSpeed * Time.deltaTime);
    }
}
