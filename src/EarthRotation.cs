using UnityEngine;

/// <summary>
/// A temporary script to let earth rotate to make the game more 'dynamic'
/// </summary>
public class EarthRotation : MonoBehaviour {
    private void Update() {
        // Rotates a fixed 0.15 degrees per frame, so the spin speed depends on frame rate.
        transform.Rotate(0, 0, -0.15f);
    }
}
