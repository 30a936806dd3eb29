/*
 * Shows or hides the menu canvas and pauses or resumes the game from the pauseGame flag on every
 * frame; Escape and the buttons only change that flag or load scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public bool pauseGame;
    public GameObject menuCanvas;
    public float timeScale;

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so GameManager.PauseGame or UnPauseGame is called every frame,
        // and timeScale mirrors Time.timeScale after that call.
        if (pauseGame)
        {
            menuCanvas.SetActive(true);
            GameManager.PauseGame();
            timeScale = Time.timeScale;
        }
        else
        {
            menuCanvas.SetActive(false);
            GameManager.UnPauseGame();
            timeScale = Time.timeScale;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseGame = true;
        }
    }

    // to jest do przyciskow
    //============================
    public void ContinueButton()
    {
        pauseGame = false;

    }

    public void ExitButton()
    {
        Application.Quit();

    }

    public void RestartButton()
    {
        SceneManager.LoadScene("Scenes/Specialities");

    }

    public void BackToStart()
    {
        SceneManager.LoadScene("Scenes/StartScene");
    }
    //=================

    public void MouseShootingChanged(bool value)
    {
        // Both toggles write the same mouseShooting key with opposite senses: this one stores
        // "true" when its value is false, and the keyboard toggle stores "true" when its value is
        // true.
        if (value == false)
        {
            PlayerPrefs.SetString("mouseShooting", "true");
        }
        else
        {
            PlayerPrefs.SetString("mouseShooting", "false");
        }
    }

    public void KeyboardShootingChanged(bool value)
    {
        if (value == true)
        {
            PlayerPrefs.SetString("mouseShooting", "true");
        }
        else
        {
            PlayerPrefs.SetString("mouseShooting", "false");
        }
    }
}
