using System.Collections.Generic;
using StateManagement;
using UnityEngine;

/// <summary>
/// This class handles the tutorial
/// </summary>
public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// List of tutorial elements/panels
    /// </summary>
    public GameObject[] tutorialElements;
    /// <summary>
    /// Current element displayed
    /// </summary>
    public GameObject currentTutorial;
    [SerializeField] int tutorialStage = 0;

    private void Update() {
        if(StateManager.GetState() == StateManager.GameState.Tutorial) {
            // Each key press removes the shown panel and advances one stage; the key that leaves the
            // menu finds no panel shown yet.
            if (Input.anyKeyDown && currentTutorial != null) {

                Destroy(currentTutorial);
                tutorialStage++;


            }
            // Stage 9 finishes the tutorial, so tutorialElements needs exactly nine entries for
            // stages 0 to 8.
            if (tutorialStage == 9) {
                StateManager.SetState(StateManager.GameState.Game);
                // Destroying the manager stops any further tutorial processing.
                Destroy(gameObject);
            }
            if (tutorialStage <= 8) {

                // Shows the panel for the current stage; it was destroyed on the last key press,
                // so each stage uses a different element.
                currentTutorial = tutorialElements[tutorialStage];
                currentTutorial.SetActive(true);
            }
        }
      
    }
}
