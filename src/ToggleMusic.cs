using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ToggleMusic : MonoBehaviour
{

    /// <summary>
    /// ToggleMusic Class:
    /// Read the Value of the of the stored PlayerPrefs in the game, which part of the music to toggle.
    /// </summary>

    public bool startValue;

    // Use this for initialization
    void Start()
    {


    }
	
	// Update is called once per frame
	void Update () {

        // Runs every frame, so the toggle keeps matching the stored setting even if it changes
        // elsewhere.
        if (PlayerPrefs.HasKey("enableMusic"))
        {

            // The setting is stored as the string "true", not as an int.
            if (PlayerPrefs.GetString("enableMusic") == "true")
            {

                // startValue decides which stored state this toggle shows, so two toggles can
                // mirror the same setting.
                GetComponent<Toggle>().isOn = startValue;
            }
            else
            {
                GetComponent<Toggle>().isOn = !startValue;

            }

        }

        else
            GetComponent<Toggle>().isOn = startValue;

    }
}
