using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the UI text, such as bank balance and semiconductor balance.
/// </summary>
public class IngameUI : MonoBehaviour {
    [SerializeField] Text text_Money;
    [SerializeField] Text text_Semiconductors;
    [SerializeField] Text text_TimeRemaining;
    [SerializeField] Slider slider_Morale;
    [SerializeField] Button button_Fallback;

    /// <summary>
    /// OnGUI can run several times per frame; it only refreshes display text.
    /// </summary>
    private void OnGUI() {
        text_Money.text = GameManager.instance.Money.ToString();
        text_Semiconductors.text = GameManager.instance.Semiconductors.ToString();
        // Shown as three digits; negative time left keeps its sign.
        text_TimeRemaining.text = GameManager.instance.gameLimitTimer.ToString("000");
        // The slider's range must match morale's values to display correctly.
        slider_Morale.value = GameManager.instance.morale;
    }
    /// <summary>
    /// Selects the fallback button while the left mouse button is held.
    /// </summary>
    private void Update() {
        // Keeps a controller-selectable button focused when the mouse is used.
        if (Input.GetKey(KeyCode.Mouse0)) {
            button_Fallback.Select();
        }

    }



    /// <summary>
    /// Charging and the affordability check happen in BuildingObject on instantiation.
    /// </summary>
    public void BuildOnClick(string newBuildingPrefabName) {
        Builder.Build(newBuildingPrefabName);
    }

}
