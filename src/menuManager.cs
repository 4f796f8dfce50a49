/*
 * Menu scene controller: Awake calls ReklamScript.BannerGoster, then Start calls
 * InsterstitialGoster. Escape quits the application and the play button loads the play scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuManager : MonoBehaviour
{
    private void Start()
    {
        ReklamScript.InsterstitialGoster();
    }

    private void Awake()
    {
        ReklamScript.BannerGoster();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void playButton()
    {
        SceneManager.LoadScene("scene");
    }
}
