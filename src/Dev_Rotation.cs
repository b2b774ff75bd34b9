using UnityEngine;

/// <summary>
/// This script handles rotation of the GameObject
/// NOTE:DEBUG (used for development)
/// </summary>
public class Dev_Rotation : MonoBehaviour
{
    /// <summary>
    /// Degrees applied per frame, so speed depends on frame rate.
    /// </summary>
    [SerializeField] private Vector3 rotation;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotation);
    }
}
