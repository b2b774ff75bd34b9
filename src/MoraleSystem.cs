using UnityEngine;
using UnityEngine.UI;
using StateManagement;

/// <summary>
/// Update is empty; morale is handled by GameManager.CheckMorale.
/// </summary>
public class MoraleSystem : MonoBehaviour {
    // Update is called once per frame
    void Update()
    {
    }
}
