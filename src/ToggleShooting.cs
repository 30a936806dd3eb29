using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ToggleShooting : MonoBehaviour
{

    /// <summary>
    /// ToggleShooting Class:
    /// read the control type of the shooting (mouse or keyboard)
    /// </summary>

    public bool startValue;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

        if (PlayerPrefs.HasKey("mouseShooting"))
        {

            // Only the exact string "true" selects mouse shooting; any other stored string counts
            // as keyboard.
            if (PlayerPrefs.GetString("mouseShooting") == "true")
            {

                // This is the inverse of ToggleMusic: a stored "true" shows the opposite of
                // startValue.
                GetComponent<Toggle>().isOn = !startValue;
            }
            else
            {
                GetComponent<Toggle>().isOn = startValue;

            }

        }

        else
            GetComponent<Toggle>().isOn = startValue;

    }
}
