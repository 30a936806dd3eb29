using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ToggleSounds : MonoBehaviour
{

    /// <summary>
    /// ToggleSounds Class:
    /// Read the Value of the of the stored PlayerPrefs in the game and set the sound toggle accordingly.
    /// </summary>

    public bool startValue;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as an empty string, so the toggle starts on.
        if ( PlayerPrefs.GetString("enableSounds") == "true")
        {
            // The toggle is set inverted from the stored flag and ignores startValue; this runs
            // once at Start.
            GetComponent<Toggle>().isOn = false;
        }
        else
        {
            GetComponent<Toggle>().isOn = true;
        }
    }

    // Update is called once per frame
    void Update () {

    }
}
