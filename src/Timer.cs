using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    /// <summary>
    /// Timer Class:
    /// Used to create a Timer that is shown on the Boss Keyboards
    /// </summary>


    private Text timerText;

    public float myTimer = 10.0f;



	// Use this for initialization
	void Start () {

        timerText = GetComponent<Text>();
        
	}
	
	// Update is called once per frame
	void Update () {

        // Stops counting at 0.1 and then snaps to zero, so the display never shows a negative
        // time.
        if(myTimer > 0.1){
            myTimer -= Time.deltaTime;
            // f2 shows two decimal places, such as 9.57.
            timerText.text = myTimer.ToString("f2");
        }
        else{
            myTimer = 0;
            timerText.text = myTimer.ToString("f2");
        }
		

	}
}
