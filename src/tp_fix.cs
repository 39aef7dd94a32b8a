using UnityEngine;

public class tp_fix : MonoBehaviour
{
    public Vector3 teleportDestination = Vector3.zero;
    private Vector3 wallDirection;

    void Start()
    {
        DetermineWallDirection();
    }

    private void DetermineWallDirection()
    {
        // Determine the dominant direction the wall is pointing in
        if (Mathf.Abs(transform.forward.x) > Mathf.Abs(transform.forward.z) && Mathf.Abs(transform.forward.x) > Mathf.Abs(transform.forward.y))
        {
            // The axis with the largest forward component wins; ties fall through to the y branch
            // below.
            wallDirection = transform.forward.x > 0 ? Vector3.right : Vector3.left;
        }
        else if (Mathf.Abs(transform.forward.z) > Mathf.Abs(transform.forward.x) && Mathf.Abs(transform.forward.z) > Mathf.Abs(transform.forward.y))
        {
            wallDirection = transform.forward.z > 0 ? Vector3.forward : Vector3.back;
        }
        else
        {
            wallDirection = transform.forward.y > 0 ? Vector3.up : Vector3.down;
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so an object is moved on the first step its
    /// bounds fully clear the wall's position.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (IsObjectFullyThrough(other))
        {
            other.transform.position = teleportDestination;
            Debug.Log($"{other.gameObject.name} teleported to {teleportDestination}");
        }
    }

    private bool IsObjectFullyThrough(Collider other)
    {
        // World-space bounds; facing +z, min must exceed the wall's pivot, e.g. wall at z=5 and box min.z=5.1
        // returns true.
        Bounds otherBounds = other.bounds;

        if (wallDirection == Vector3.forward || wallDirection == Vector3.back)
        {
            // For walls facing along the z-axis
            return wallDirection.z > 0 ? otherBounds.min.z > transform.position.z : otherBounds.max.z < transform.position.z;
        }
        else if (wallDirection == Vector3.left || wallDirection == Vector3.right)
        {
            // For walls facing along the x-axis
            return wallDirection.x > 0 ? otherBounds.min.x > transform.position.x : otherBounds.max.x < transform.position.x;
        }
        else if (wallDirection == Vector3.up || wallDirection == Vector3.down)
        {
            // For walls facing along the y-axis
            return wallDirection.y > 0 ? otherBounds.min.y > transform.position.y : otherBounds.max.y < transform.position.y;
        }

        // Unreachable in practice, since wallDirection is always one of the six axis vectors.
        return false;
    }
}
