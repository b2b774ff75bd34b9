/*
 * Runs the menu-to-tutorial transition: on start it hides the game UI and sets the Menu state, and
 * the first key press in Menu switches to Tutorial and fades the menu out, then the game UI in.
 */
using System.Collections;
using System.Collections.Generic;
using StateManagement;
using UnityEngine;

/// <summary>
/// This class handles the UI state e.g. between main menu and in-game UI.
/// </summary>
public class UIManager : MonoBehaviour {
    CanvasGroup gameUI;
    private void Start() {
        gameUI = GameObject.FindGameObjectWithTag("GameUI").GetComponent<CanvasGroup>();
        gameUI.alpha = 0;
        StateManager.SetState(StateManager.GameState.Menu);
    }

    IEnumerator FadeOutMenu() {
        CanvasGroup menuUI = GameObject.FindGameObjectWithTag("MenuUI").GetComponent<CanvasGroup>();
        TextFading fadeText = GetComponent<TextFading>();
        // Stops the pulsing press-key text so it does not keep animating during the fade.
        fadeText.enabled = false;
        for(float i = 1; i > -0.1f; i -= 0.1f) {
            menuUI.alpha = i; yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(0.5f);
        
        StartCoroutine(FadeInGameUI());
    }
   
    IEnumerator FadeInGameUI() {
        for (float i = 0; i < 1.1f; i += 0.1f) {
            gameUI.alpha = i; yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(0.5f);
        
        //fade in game UI

    }
    
    private void Update() {
        // The state changes to Tutorial at once, so later key presses do not start the fade again.
        if (Input.anyKeyDown && StateManager.GetState()==StateManager.GameState.Menu) {
            StateManager.SetState(StateManager.GameState.Tutorial);
            StartCoroutine(FadeOutMenu());
        }
    }

}
