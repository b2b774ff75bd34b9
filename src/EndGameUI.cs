using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This class handles the endgameUI
/// </summary>
public class EndGameUI : MonoBehaviour {
    [SerializeField] Text playerScore = null;
    
    /// <summary>
    /// List of array text assets
    /// </summary>
    [SerializeField] Text[] highscores = null;
    /// <summary>
    /// List of scriptableobject string names
    /// </summary>
    [SerializeField] string[] playerprefKeys = null;
    /// <summary>
    /// Text asset that shows that controllers can return to menu
    /// </summary>
    [SerializeField] Text returnText;
    /// <summary>
    /// Handles automatic return back to main menu when it runs out
    /// </summary>
    [SerializeField] float autoReturn = 0.0f;
    
    private void Start()
    {
        // Score shown is totalSemiconductors, not the current balance.
        playerScore.text = "You made " + GameManager.instance.totalSemiconductors.ToString() + " semiconductors in total!";
        CheckHighscore();
        // playerprefKeys needs at least as many entries as highscores.
        for (int i = 0; i < highscores.Length; i++) {
            highscores[i].text = (i + 1) + ". " + (PlayerPrefs.GetInt(playerprefKeys[i], 0)).ToString();
        }
    }


    private void Update() {
        autoReturn -= Time.deltaTime;
        // Formats the remaining seconds as two digits.
        returnText.text = "Returning to menu in '" + autoReturn.ToString("00") + "'!";
        if(autoReturn <= 0.0f) {
            // Scene is read from GameManager after its Destroy call; Destroy takes effect at frame
            // end, so the reference still works.
            Destroy(GameManager.instance.gameObject);
            SceneManager.LoadScene(GameManager.instance.Scene);
        }
    }

    void CheckHighscore() {
        // Checks only the first three keys; the score takes the first slot it ties or beats, and the
        // lower entries shift down one slot.
        for (int i = 0; i < 3; i++) {
            if(GameManager.instance.totalSemiconductors >= PlayerPrefs.GetInt(playerprefKeys[i],0)) {
                for (int j = 2; j > i; j--) {
                    PlayerPrefs.SetInt(playerprefKeys[j], PlayerPrefs.GetInt(playerprefKeys[j - 1], 0));
                }
                PlayerPrefs.SetInt(playerprefKeys[i], GameManager.instance.totalSemiconductors);
                break;
            }
        }
    }
    public void ReturnToMenu() {
        Destroy(GameManager.instance.gameObject);
        SceneManager.LoadScene(GameManager.instance.Scene);
    }
}
