using UnityEngine;


/// <summary>
/// A class for input handling
/// NOTE: Currently not used
/// </summary>
public class CustomInputManager : MonoBehaviour {
    private void Update() {
        //if you press Escape or button 7 on the first controller, quit the game and close the application
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)) {
            Application.Quit();
        }
    }
}
