/*
 * Holds the score and high score as statics, so they persist across scene loads, shows them in
 * optional labels, and switches scenes from UI calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public static int highScore = 0;

    public static int score = 0;

    public Text highScoreLabel;

    public Text scoreLabel;

    public void Start()
    {
        // Null checks let a scene assign just one of the two labels.
        if (highScoreLabel != null)
        {
            highScoreLabel.text = highScore.ToString();
        }
    }

    public void Update()
    {
        if (scoreLabel != null)
        {
            scoreLabel.text = score.ToString();
        }
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void ExitToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
