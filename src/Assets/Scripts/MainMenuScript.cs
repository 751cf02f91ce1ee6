/*
 * Shows the saved high score, padded to nine digits, and starts or quits the game from menu
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour{
    public Text hsText;

    void Awake()
    {
        hsText.text = "HighScore: " + FindObjectOfType<GameManager>().Save.HighScore.ToString("000000000");
    }
    public void Play(){
        SceneManager.LoadSceneAsync("Game");
    }

   public void Quit(){
        Application.Quit();
    }

}
