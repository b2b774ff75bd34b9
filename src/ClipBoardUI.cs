using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that handles the different clipboards, while being used to more easily insert values
/// in our button script.
/// </summary>
public class ClipBoardUI : MonoBehaviour
{
    /// <summary>
    /// Fields filled by ClipButton.CheckButton when a build button is hovered or selected.
    /// </summary>
    public Image buildingIcon;
    public Text buildingName;
    public Text cost;
    public Text description;

}
