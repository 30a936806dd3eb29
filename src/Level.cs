/*
 * Tracks experience and level through a Stat bar, saving values to PlayerPrefs and reloading them
 * every frame in Update, so the stored keys decide what is shown. AddExp adds points, may call
 * LvlUp once, and raises a flag that Update turns into a timed level-up popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    [SerializeField] Stat exp;
    [SerializeField] Text lvl;
    [SerializeField] int currentLvl;
    [SerializeField] float initExp;
    [SerializeField] float maxExp;
    [SerializeField] public int specialPoints;
    Text levelUpText;
    GameObject levelUpImage;
    float levelUpDelay = 3f;
    bool printLevelUp;
    MusicManager musicManager;


    void Start()
    {
        printLevelUp = false;
        // GameObject.Find only finds active objects, so both popup objects must be active when the
        // scene starts; the image is hidden right after.
        levelUpImage = GameObject.Find("LevelUpImage");
        levelUpText = GameObject.Find("LevelUpText").GetComponent<Text>();
        levelUpImage.SetActive(false);
        musicManager = FindObjectOfType<MusicManager>();

        exp.Initialize(initExp, maxExp);
        lvl.text = currentLvl.ToString();
    }

    void HideLevelUpImage()
    {
        levelUpImage.SetActive(false);
        printLevelUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (printLevelUp)
        {
            levelUpText.text = "Level UP\nCurrent level: " + currentLvl + "\nSpecial points: +1";
            levelUpImage.SetActive(true);
            // One hide is pending at a time, so the popup stays up for the delay after the last
            // level-up.
            CancelInvoke("HideLevelUpImage");
            Invoke("HideLevelUpImage", levelUpDelay);
            printLevelUp = false;
        }

        if (PlayerPrefs.HasKey("Exp"))
        {
            exp.MyCurrentValue = PlayerPrefs.GetInt("Exp");
        }
        if (PlayerPrefs.HasKey("MaxExp"))
        {
            exp.MyMaxValue = PlayerPrefs.GetInt("MaxExp");

        }
        if (PlayerPrefs.HasKey("Level"))
        {
            // Without a saved Level key, the level and points fall back to 1 on each frame; the
            // first AddExp call writes that key.
            currentLvl = PlayerPrefs.GetInt("Level");
            specialPoints = PlayerPrefs.GetInt("SpecialPoints");
        }
        else
        {
            currentLvl = 1;
            specialPoints = 1;
            PlayerPrefs.SetInt("SpecialPoints", 1);
        }

        lvl.text = currentLvl.ToString();
    }

    public void AddExp(float expValue)
    {
        exp.MyCurrentValue += expValue;

        // At most one level is gained per call and any surplus is dropped: with 90 of 100, adding
        // 30 gives 120, then LvlUp leaves 0 of 200.
        if (exp.MyCurrentValue >= exp.MyMaxValue)
        {
            LvlUp();
            printLevelUp = true;

        }
        // Exp is stored as an int and reloaded on the next frame, so fractions are lost: adding
        // 2.5 to 0 becomes 2.
        PlayerPrefs.SetInt("Exp", (int)exp.MyCurrentValue);
        PlayerPrefs.SetInt("Level", currentLvl);
    }

    void LvlUp()
    {
        musicManager.PlayRiseSound();
        currentLvl++;
        exp.MyCurrentValue = 0;
        exp.MyMaxValue *= 2;
        // Points go up by one per level, to 20 at most.
        if (specialPoints >= 20)
        {
            specialPoints = 20;
        }
        else
        {
            specialPoints++;
        }
        PlayerPrefs.SetInt("MaxExp", (int)exp.MyMaxValue);
        PlayerPrefs.SetInt("SpecialPoints", specialPoints);
    }
}
