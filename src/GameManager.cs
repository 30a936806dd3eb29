/*
 * On Awake it picks the board builder: the BoardCreator on the same object in MainScene, and the
 * inspector value anywhere else. It then builds the level through SetupScene. Static pause helpers
 * stop time and show the system cursor. While the game is unpaused and mouse shooting is enabled
 * in PlayerPrefs, OnGUI draws a custom cursor texture centred on the mouse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Reference to the script where we setup the level
    public AbstractBoard boardScript;
    public MutagenManager mutagenScript;
    public static bool pause = false;
    public Texture2D cursorTexture;
    private int cursorSizeX = 64;
    private int cursorSizeY = 64;

    void Awake()
    {
        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            boardScript = GetComponent<BoardCreator>();
        }
        mutagenScript = GetComponent<MutagenManager>();
        InitGame();
    }

    void InitGame()
    {
        boardScript.SetupScene();
    }

    void Update()
    {
    }
    public static void PauseGame()
    {
        Time.timeScale = 0f;
        Cursor.visible = true;
        pause = true;
    }
    public static void UnPauseGame()
    {
        Time.timeScale = 1f;
        Cursor.visible = false;
        pause = false;
    }
    void OnGUI()
    {
        if (!pause && PlayerPrefs.HasKey("mouseShooting") && (PlayerPrefs.GetString("mouseShooting") == "true"))
        {
            // GUI y grows downward while mouse y grows upward, so y is flipped. On a screen 1080
            // pixels high, a mouse y of 100 puts the top of the texture at 1080 - 100 - 32 = 948.
            GUI.DrawTexture(new Rect(Input.mousePosition.x - cursorSizeX / 2, Screen.height - Input.mousePosition.y - cursorSizeY / 2, cursorSizeX, cursorSizeY), cursorTexture);
        }
    }
}
