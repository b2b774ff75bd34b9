/*
 * Shows one Building's icon, name, current cost and description on a shared clipboard, chosen by
 * this button's tag. It refreshes when the pointer enters the button, when the button is selected
 * by navigation, and when ButtonPopUp opens its group.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClipButton : MonoBehaviour, IPointerEnterHandler, ISelectHandler {
    /// <summary>
    /// The tag switch fixes the order: Factory, F1, F2, F3, Store, Office, O1, O2, O3 at indices 0
    /// to 8, so an array with fewer than nine entries throws on the higher tags.
    /// </summary>
    public Building[] buildingInfo;
    public ClipBoardUI clipBoard;

    public void CheckButton()
    {
        Button thisButton = GetComponent<Button>();
        // A tag with no matching case leaves the clipboard showing whatever it showed before.
        switch (thisButton.tag)
        {
            case "Factory":
                clipBoard.buildingIcon.sprite = buildingInfo[0].sprite;
                clipBoard.buildingName.text = buildingInfo[0].name;
                // Reads the cost stored on the asset itself; BuildingObject multiplies that stored
                // cost by 1 + buyCurveIncrement on each purchase, so a cost of 100 with an
                // increment of 0.2 shows 120 after one purchase.
                clipBoard.cost.text = buildingInfo[0].cost.ToString();
                clipBoard.description.text = buildingInfo[0].description;
                break;
            case "F1":
                clipBoard.buildingIcon.sprite = buildingInfo[1].sprite;
                clipBoard.buildingName.text = buildingInfo[1].name;
                clipBoard.cost.text = buildingInfo[1].cost.ToString();
                clipBoard.description.text = buildingInfo[1].description;
                break;
            case "F2":
                clipBoard.buildingIcon.sprite = buildingInfo[2].sprite;
                clipBoard.buildingName.text = buildingInfo[2].name;
                clipBoard.cost.text = buildingInfo[2].cost.ToString();
                clipBoard.description.text = buildingInfo[2].description;
                break;
            case "F3":
                clipBoard.buildingIcon.sprite = buildingInfo[3].sprite;
                clipBoard.buildingName.text = buildingInfo[3].name;
                clipBoard.cost.text = buildingInfo[3].cost.ToString();
                clipBoard.description.text = buildingInfo[3].description;
                break;
            // Store entries start at index 4, after the four factory entries.
            case "Store":
                clipBoard.buildingIcon.sprite = buildingInfo[4].sprite;
                clipBoard.buildingName.text = buildingInfo[4].name;
                clipBoard.cost.text = buildingInfo[4].cost.ToString();
                clipBoard.description.text = buildingInfo[4].description;
                break;
            case "Office":
                clipBoard.buildingIcon.sprite = buildingInfo[5].sprite;
                clipBoard.buildingName.text = buildingInfo[5].name;
                clipBoard.cost.text = buildingInfo[5].cost.ToString();
                clipBoard.description.text = buildingInfo[5].description;
                break;
            case "O1":
                clipBoard.buildingIcon.sprite = buildingInfo[6].sprite;
                clipBoard.buildingName.text = buildingInfo[6].name;
                clipBoard.cost.text = buildingInfo[6].cost.ToString();
                clipBoard.description.text = buildingInfo[6].description;
                break;
            case "O2":
                clipBoard.buildingIcon.sprite = buildingInfo[7].sprite;
                clipBoard.buildingName.text = buildingInfo[7].name;
                clipBoard.cost.text = buildingInfo[7].cost.ToString();
                clipBoard.description.text = buildingInfo[7].description;
                break;
            case "O3":
                clipBoard.buildingIcon.sprite = buildingInfo[8].sprite;
                clipBoard.buildingName.text = buildingInfo[8].name;
                clipBoard.cost.text = buildingInfo[8].cost.ToString();
                clipBoard.description.text = buildingInfo[8].description;
                break;
        }
    }
    
    public void OnPointerEnter(PointerEventData eventData) {
        CheckButton();
    }

    /// <summary>
    /// Selection also comes from keyboard or controller navigation, so the clipboard follows the
    /// focused button without a pointer.
    /// </summary>
    public void OnSelect(BaseEventData eventData) {
        CheckButton();
    }
}
