/*
 * Shows one stat as a UI Image fill with a "current/max" text label. Setting MyCurrentValue clamps
 * the value and stores a target fill, and Update eases the image's fillAmount toward that target.
 * While the activatedSpecialityBar preference is positive, Update also redraws six speciality
 * icons and bars from PlayerPrefs every frame. Initialize must set MyMaxValue before
 * MyCurrentValue, because the setter clamps against the max.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Stat : MonoBehaviour {

    /// <summary>
    /// Stat Class:
    /// Creates a visible stat and gets various stat values from the PlayerPrefs and increases the stats by the player's speciality.
    /// </summary>

    private Image content;

    private float currentValue;

    [SerializeField]
    private Text statValue;

    [SerializeField]
    private float lerpSpeed;

    private float currentFill;

    private int currentLVL;


    public float MyMaxValue { get; set; }

    /// <summary>
    /// Clamps to the range 0 to MyMaxValue. For example, with a max of 100, setting 130 stores 100,
    /// a fill of 1 and the text "100/100".
    /// </summary>
    public float MyCurrentValue
    {
        get
        {
            return currentValue;
        }

        set
        {
            if (value > MyMaxValue)
            {
                currentValue = MyMaxValue;
            } 
            else if (value < 0)
            {
                currentValue = 0;
            }
            else
            {
                currentValue = value;
            }

            // This is only the target fill; Update moves the visible fill toward it.
            currentFill = currentValue / MyMaxValue;
            statValue.text = currentValue + "/" + MyMaxValue;

        }
    }

    // Use this for initialization
    void Start () {
        content = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {

        if (currentFill != content.fillAmount)
        {
            // Each frame this covers a fraction deltaTime*lerpSpeed of the remaining gap, so the
            // fill approaches the target gradually. With a lerpSpeed of 5 at 60 fps, that is about
            // 8% per frame.
            content.fillAmount = Mathf.Lerp(content.fillAmount, currentFill, Time.deltaTime * lerpSpeed);
        }

        if (PlayerPrefs.HasKey("activatedSpecialityBar"))
        {
            if (PlayerPrefs.GetInt("activatedSpecialityBar") > 0)
            {
                // The objects are looked up by name with suffixes 0 through 5, so each of the six
                // must exist in the scene.
                for (int i = 0; i < 6; i++)
                {
                    Image specialityImage = GameObject.Find("Speciality" + i).GetComponent<Image>();

                    if (PlayerPrefs.GetInt("specStats" + i) == 0)
                    {
                        specialityImage.color = Color.clear;
                    }
                    else
                    {
                        specialityImage.color = Color.white;
                    }

                    Image bar = GameObject.Find("SpecBar" + i).GetComponent<Image>();

                    // The 1.0f forces float division. For example, 2 of 4 gives 0.5, which falls
                    // in the 0.5 to 0.67 band and gets the half-transparent grey.
                    float specRatio = 1.0f * PlayerPrefs.GetInt("specStats" + i) / PlayerPrefs.GetInt("specMaxStats" + i);

                    if (specRatio < 0.33)
                    {
                        bar.color = Color.clear;
                    }
                    if (specRatio >= 0.33 && specRatio < 0.5)
                    {
                        bar.color = new Color(0.6f, 0.3f, 0f, 0.5f);

                    }
                    if (specRatio >= 0.5 && specRatio < 0.67)
                    {
                        bar.color = new Color(0.75f, 0.75f, 0.75f, 0.5f);
                    }
                    if (specRatio >= 0.67)
                    {
                        bar.color = new Color(1f, 0.84f, 0f, 0.5f);
                    }

                    Image barCoin = GameObject.Find("SpecBarC" + i).GetComponent<Image>();
                    // The coin bar's fill is the ratio of coin points to their maximum, computed
                    // the same way.
                    barCoin.fillAmount = 1.0f * PlayerPrefs.GetInt("coinsSpecStats" + i) / PlayerPrefs.GetInt("coinsSpecMaxStats" + i);
                }
            }
        }

    }

    public void Initialize(float currentValue, float maxValue)
    {
        // The max is set first so that the current value is clamped against the new maximum.
        this.MyMaxValue = maxValue;
        this.MyCurrentValue = currentValue;

        if (PlayerPrefs.HasKey("specStats1"))
        {
            // Both values rise together so the bonus is not clamped away. For example,
            // Initialize(100, 100) with specStats1 at 2 gives 200/200.
            MyMaxValue += 50 * PlayerPrefs.GetInt("specStats1");
            MyCurrentValue += 50 * PlayerPrefs.GetInt("specStats1");

        }

        if (PlayerPrefs.HasKey("coinsSpecStats1"))
        {
            MyMaxValue += 50 * PlayerPrefs.GetInt("coinsSpecStats1");
            MyCurrentValue += 50 * PlayerPrefs.GetInt("coinsSpecStats1");

        }

        if (PlayerPrefs.HasKey("specStats3"))
        {
            // Index 3 adds 150 per point, while index 1 adds 50.
            MyMaxValue += 150 * PlayerPrefs.GetInt("specStats3");
            MyCurrentValue += 150 * PlayerPrefs.GetInt("specStats3");

        }

        if (PlayerPrefs.HasKey("coinsSpecStats3"))
        {
            MyMaxValue += 150 * PlayerPrefs.GetInt("coinsSpecStats3");
            MyCurrentValue += 150 * PlayerPrefs.GetInt("coinsSpecStats3");

        }


    }
}
