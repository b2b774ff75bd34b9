/*
 * Fills each highscore Text with its rank and the PlayerPrefs integer under the key at the same
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHighscoreUI : MonoBehaviour
{
    [SerializeField] Text[] highscores;
    [SerializeField] string[] highscoreKeys;

    void Start()
    {
        for(int i = 0; i < highscores.Length; i++) {
            highscores[i].text = (i+1).ToString() + ". " + PlayerPrefs.GetInt(highscoreKeys[i]);
        }
    }

}
