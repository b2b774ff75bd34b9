/*
 * Toggles a pop-up group of child buttons: a click shows them, refreshes the clipboard through
 * ClipButton and closes the two sibling pop-ups, and the next click hides them again. The clicked
 * flag picks which handler Update wires to the button each frame, and while it is false Update
 * keeps the children hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPopUp : MonoBehaviour {
    public Button thisButton;
    public Button otherButton;
    public Button otherButton2;

    public Button[] childButtons;

    bool clicked = false;

    // Start is called before the first frame update
    void Start() {
        thisButton = GetComponent<Button>();

        // GetComponentsInChildren includes this object's own Button first, so index 0 is the
        // toggle itself, which the show and hide loops skip.
        childButtons = GetComponentsInChildren<Button>();
    }

    void OnClickfirst() {
        ClipButton clipButton = gameObject.GetComponent<ClipButton>();
        clipButton.CheckButton();
        otherButton.GetComponent<ButtonPopUp>().OnClickSecond();
        otherButton2.GetComponent<ButtonPopUp>().OnClickSecond();
        foreach (Button child in childButtons) {
            if (child != childButtons[0])
            {
                child.image.enabled = true;
                child.enabled = true;
                Image[] images = child.GetComponentsInChildren<Image>();
                // Index 0 is the child's own Image, already handled through child.image, so only
                // the images below it are switched here.
                foreach (Image image in images) 
                    if (image != images[0]) {
                        image.enabled = true;
                    }
            }
        }

        clicked = true;
    }

    public void OnClickSecond() {
        foreach (Button child in childButtons) {
            if (child != childButtons[0])
            {
                Image[] images = child.GetComponentsInChildren<Image>();
                foreach (Image image in images) {
                    if (image != images[0]) {
                        image.enabled = false;
                    }
                }
                child.image.enabled = false;
                child.enabled = false;
        }
    }
        clicked = false;
    }

    // Update is called once per frame
    void Update() {
        // Keeps one listener, for the current state, so one click invokes one handler.
        thisButton.onClick.RemoveListener(OnClickfirst);
        thisButton.onClick.RemoveListener(OnClickSecond);
        if (!clicked) {
            thisButton.onClick.AddListener(OnClickfirst);
        }
        if (clicked) {
            thisButton.onClick.AddListener(OnClickSecond);
        }
        else {
            // Runs every frame while the group is closed, so children enabled by anything else are
            // hidden again on the next frame.
            OnClickSecond();
        }
        
    }
}
