using UnityEngine;

/// <summary>
/// DEBUG
/// 
/// This class is used to handle the camera, such as toggling post-processing.
/// </summary>
public class CameraController : MonoBehaviour {
    /// <summary>
    /// Empty body; toggling has no effect.
    /// </summary>
    private void TogglePostProcessing(bool toggle) {
    }
}
