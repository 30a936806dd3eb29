/*
 * Handles the buttons on instruction screens. It plays a click sound on any left click and moves
 * between instruction panels by showing the next one and hiding its own object. It can also return
 * to the start scene or begin a new game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InstructionManager : MonoBehaviour
{
    private MusicManager musicManager;
    public GameObject instruction1or2;
    public GameObject instruction2or3;

    // Start is called before the first frame update
    void Start()
    {
        musicManager = FindObjectOfType<MusicManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            musicManager.PlayClickSound();
        }
    }

    public void start()
    {
        // This wipes every stored preference, not only these keys, before the default bindings are
        // written as KeyCode names such as "W" and "UpArrow". A mouseShooting value of "true" is
        // what GameManager checks before drawing its cursor.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("moveUp", KeyCode.W.ToString());
        PlayerPrefs.SetString("moveDown", KeyCode.S.ToString());
        PlayerPrefs.SetString("moveLeft", KeyCode.A.ToString());
        PlayerPrefs.SetString("moveRight", KeyCode.D.ToString());
        PlayerPrefs.SetString("shootUp", KeyCode.UpArrow.ToString());
        PlayerPrefs.SetString("shootDown", KeyCode.DownArrow.ToString());
        PlayerPrefs.SetString("shootLeft", KeyCode.LeftArrow.ToString());
        PlayerPrefs.SetString("shootRight", KeyCode.RightArrow.ToString());
        PlayerPrefs.SetString("mouseShooting", "true");
        SceneManager.LoadScene("Scenes/Specialities");
    }
    public void goBackToMainMenu()
    {
        SceneManager.LoadScene("Scenes/StartScene");
    }

    public void goToFirstOrSecondInstruction()
    {
        instruction1or2.SetActive(true);
        // Hiding this object also stops its Update from playing click sounds.
        gameObject.SetActive(false);
    }

    public void goToSecondOrThirdInstruction()
    {
        instruction2or3.SetActive(true);
        gameObject.SetActive(false);
    }

}
