/*
 * Drives game over, pause and scene changes in the play scene. Start resets the shared static
 * flags and the time scale. While gameOverBool is true, each Update freezes time, shows the
 * game-over menu and keeps the best score in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{
    public static bool pauseBool;
    public static bool gameOverBool = false;

    public GameObject pauseMenu;
    public GameObject gameOverMenu;

    public Text yourScoreText;
    public Text bestScoreText;

    void Start()
    {
        // Static fields and Time.timeScale outlive a scene reload, so without this reset a replay
        // after game over would start frozen with the menu showing.
        gameOverBool = false;
        pauseBool = false;

        Time.timeScale = 1;
    }

    void Update()
    {
        if (gameOverBool == true)
        {
            gameOverMenu.SetActive(true);
            Time.timeScale = 0;

            yourScoreText.text = "YOUR SCORE: " + carController.distance;

            // This runs every frame of game over, and GetInt gives 0 when no best is stored. For
            // example, a distance of 120 over a best of 90 saves 120, and later frames take the
            // first branch.
            if (carController.distance <= PlayerPrefs.GetInt("bestscore"))
            {
                bestScoreText.text = "BEST SCORE: " + PlayerPrefs.GetInt("bestscore");
            }
            else if (carController.distance > PlayerPrefs.GetInt("bestscore"))
            {
                PlayerPrefs.SetInt("bestscore", carController.distance);
                bestScoreText.text = "BEST SCORE: " + PlayerPrefs.GetInt("bestscore");
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("menu");
        }
    }

    public void pauseButton()
    {
        if (pauseBool == false)
        {
            pauseBool = true;
        }
        else if (pauseBool == true)
        {
            pauseBool = false;
        }
    }

    public void resumeButton()
    {
        // This flips the time scale between 1 and 0 and leaves any other value unchanged.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    public void playAgainButton()
    {
        SceneManager.LoadScene("scene");
    }

    public void menuButton()
    {
        SceneManager.LoadScene("menu");
    }
}
