/*
 * Runs the in-game menus from one set of flags. Input, player death and the boss's disappearance
 * set isPaused together with one menu flag. On each paused frame Update pauses the game and shows
 * the canvas for that flag; each unpaused frame hides them all and resumes. Flags set by input
 * late in Update take effect on the next frame's pass. Button handlers close a menu by clearing
 * the flags. Settings and coins cross scenes through PlayerPrefs keys that Player reads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MutagensMenu : MonoBehaviour
{
    /// <summary>
    /// Master switch read every frame: true pauses and shows the canvas picked by the flags below,
    /// false hides every menu canvas.
    /// </summary>
    public bool isPaused;
    /// <summary>
    /// Each branch in Update needs its own flag true and all the others, ifMap included, false; if
    /// two are set together the game stays paused with none of these canvases shown.
    /// </summary>
    public bool mutagenMenu;
    public bool normalMenu;
    public GameObject mutagensMenuCanvas;
    public GameObject normalMenuCanvas;
    public GameObject specialityCanvas;
    public GameObject continueGameIfDiedMenuCanvas;
    public GameObject deadBossmenuCanvas;
    public GameObject allEnemiesDeadMenuCanvas;
    public GameObject portalCanvas;
    private GameObject coinsImage;

    public bool diedMenu;
    private bool allEnemiesDead;
    public bool deadBossMenu;
    public bool portalMenu;
    public Player player;
    public bool isPossibleToUseChange;
    public Text diedText;
    public Text cText;
    public Text teleportText;
    public int numberOfEnemies;
    /// <summary>
    /// Latches on the first frame with no "Boss(Clone)" object, so the boss-dead menu opens only
    /// once; nothing here resets it.
    /// </summary>
    private bool deadBoss;
    public GameObject map;
    private bool ifMap;


    private void Start()
    {
        // Hierarchy paths must match the scene: if Find returns null, the GetComponent call throws
        // a NullReferenceException.
        diedText = GameObject.Find("DiedCanvas/DiedImage/DiedText").GetComponent<Text>();
        cText = GameObject.Find("DiedCanvas/DiedImage/CText").GetComponent<Text>();
        diedText.text = "Do you want to pay 50 coins and continue game or back to start ? ";

        // -1 marks the speciality bar hidden; the K handler multiplies by -1, so the stored value
        // flips between -1 and 1 on each press.
        PlayerPrefs.SetInt("activatedSpecialityBar", -1);
        teleportText = GameObject.Find("PortalCanvas/PortalImage/TeleportDecisionText").GetComponent<Text>();
        teleportText.text = "Where do you wanna go?";
    }

    // Update is called once per frame
    void Update()
    {
        // Recounted every frame. For example, 4 "Enemy" plus 1 "EnemyLeader" gives 5, which is
        // under 6 and shows the canvas; nothing in this class hides it again.
        numberOfEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length + GameObject.FindGameObjectsWithTag("EnemyLeader").Length;

        if(numberOfEnemies < 6)
        {
            allEnemiesDeadMenuCanvas.SetActive(true);
            
        }

        if (isPaused)
        {
            GameManager.PauseGame();

            // The tag swap while paused is what keeps the player from being hit behind a menu;
            // the frame the pause ends restores "Player".
            player.tag = "Immune";
            if (mutagenMenu && !normalMenu && !diedMenu && !deadBossMenu && !portalMenu && !ifMap)
            {
                mutagensMenuCanvas.SetActive(true);
            }
            else if (!mutagenMenu && normalMenu && !diedMenu && !deadBossMenu && !portalMenu && !ifMap)
            {
                normalMenuCanvas.SetActive(true);
            }
            else if (!mutagenMenu && !normalMenu && diedMenu && !deadBossMenu && !portalMenu && !ifMap)
            {
                // Refreshed on every paused frame, so the text follows the current coin count
                // while the died menu is open.
                cText.text = "Enable coins: " + player.coinsNumber.ToString();
                continueGameIfDiedMenuCanvas.SetActive(true);
            }
            else if (!mutagenMenu && !normalMenu && !diedMenu && deadBossMenu && !portalMenu && !ifMap)
            {
                deadBossmenuCanvas.SetActive(true);
            }
            else if (!mutagenMenu && !normalMenu && !diedMenu && !deadBossMenu && portalMenu && !ifMap)
            {
                portalCanvas.SetActive(true);
            }
            else if (!mutagenMenu && !normalMenu && !diedMenu && !deadBossMenu && !portalMenu && ifMap)
            {
                map.SetActive(true);
            }
        }
        else
        {
            // Runs every unpaused frame, so every canvas is forced off even if something else
            // enabled it. The tag goes back to "Player" only on the frame a pause ends, so an
            // "Immune" set by a special action holds.
            if (GameManager.pause)
            {
                player.tag = "Player";
            }
            GameManager.UnPauseGame();
            mutagensMenuCanvas.SetActive(false);
            normalMenuCanvas.SetActive(false);
            continueGameIfDiedMenuCanvas.SetActive(false);
            deadBossmenuCanvas.SetActive(false);
            portalCanvas.SetActive(false);
            map.SetActive(false);
        }

        // Reasserted each frame while ifDied holds, so the died menu keeps reopening until
        // PayAndPlayButton clears ifDied or the scene changes.
        if (player.ifDied)
        {
            isPaused = true;
            mutagenMenu = false;
            normalMenu = false;
            diedMenu = true;
            deadBossMenu = false;
        }

        // isPossibleToUseChange is set by ContinueAfterKillingBoss and cleared by Save, so one
        // boss kill allows one mutagen change.
        if (Input.GetKeyDown(KeyCode.C) && isPossibleToUseChange)
        {
            isPaused = true;
            mutagenMenu = true;
            deadBossMenu = false;
            diedMenu = false;
            normalMenu = false;
        }

        // Leaves portalMenu and ifMap as they are.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The mutagens menu gives way to the pause menu.
            mutagensMenuCanvas.SetActive(false);
            isPaused = true;
            mutagenMenu = false;
            normalMenu = true;
            diedMenu = false;
            deadBossMenu = false;
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            specialityCanvas.SetActive(!specialityCanvas.activeSelf);
            PlayerPrefs.SetInt("activatedSpecialityBar", PlayerPrefs.GetInt("activatedSpecialityBar") * -1);
        }
        
        // Unity names instantiated prefabs with a "(Clone)" suffix. The first frame on which Find
        // sees no such object opens the boss-dead menu.
        if (GameObject.Find("Boss(Clone)") == null && deadBoss == false)
        {
            isPaused = true;
            deadBossMenu = true;
            deadBoss = true;
        }

        if (Input.GetKeyDown(KeyCode.L) && player.isPossibleToTeleport)
        {
            isPaused = true;
            portalMenu = true;
        }

        // Tab acts as hold-to-view: pressing opens the map, releasing clears every flag and so
        // also closes any other open menu.
        if(Input.GetKeyDown(KeyCode.Tab))
        {
            isPaused = true;
            ifMap = true;
        }

        if(Input.GetKeyUp(KeyCode.Tab))
        {
            isPaused = false;
            mutagenMenu = false;
            normalMenu = false;
            diedMenu = false;
            deadBossMenu = false;
            portalMenu = false;
            ifMap = false;
        }
    }

    /// <summary>
    /// Copies the Inventory's chosen mutagens into the GameController's MutagenManager and applies
    /// them with ChangeMutagens, but only when the manager's count is no higher than the
    /// inventory's changed count. For example, 3 and 3 copies indices 0 to 2. In either case the
    /// menu closes and changing stays off until the next boss kill.
    /// </summary>
    public void Save()
    {
        
        if (GameObject.FindGameObjectWithTag("GameController").GetComponent<MutagenManager>().numberOfMutagens <= mutagensMenuCanvas.GetComponent<Inventory>().numbersOfMutagensChanged)
        {
            for (int i = 0; i < mutagensMenuCanvas.GetComponent<Inventory>().numbersOfMutagensChanged; ++i)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<MutagenManager>().mutagens[i] =
                mutagensMenuCanvas.GetComponent<Inventory>().listOfMutagens[i];
            }

            GameObject.FindGameObjectWithTag("GameController").GetComponent<MutagenManager>().ChangeMutagens();
        }    
        isPaused = false;
        mutagenMenu = false;
        normalMenu = false;
        diedMenu = false;
        deadBossMenu = false;

        isPossibleToUseChange = false;
    }

    /// <summary>
    /// Clearing the flags is enough: the next Update sees isPaused false, unpauses and hides the
    /// canvases. ifMap is not touched here.
    /// </summary>
    public void ContinueButton()
    {
        isPaused = false;
        mutagenMenu = false;
        normalMenu = false;
        diedMenu = false;
        deadBossMenu = false;
        portalMenu = false;
    }


    public void ExitButton()
    {
        Application.Quit();
    }

    public void RestartButton()
    {
        SceneManager.LoadScene("Scenes/Specialities");
    }

    /// <summary>
    /// GameOver destroys the player object. The zero speed is stored because Player.Start copies
    /// "PlayerSpeed" into specialSpeed on the next load.
    /// </summary>
    public void BackToStart()
    {
        if (player.ifDied)
        {
            player.GameOver();
            PlayerPrefs.SetFloat("PlayerSpeed", 0);
        }
        SceneManager.LoadScene("Scenes/StartScene");
    }

    /// <summary>
    /// This method and KeyboardShootingChanged both write the "mouseShooting" key, which Player
    /// rereads every frame and at Start uses to pick its health.
    /// </summary>
    public void MouseShootingChanged(bool value)
    {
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

    /// <summary>
    /// Costs 50 coins. For example, 70 coins leaves 20, saved under "Coins" for the next
    /// Player.Start. Health is refilled and ifDied cleared, which stops Update reopening the died
    /// menu. With fewer than 50 coins, only the text changes and the menu stays.
    /// </summary>
    public void PayAndPlayButton()
    {
        if (player.coinsNumber >= 50)
        {
            isPaused = false;
            mutagenMenu = false;
            normalMenu = false;
            diedMenu = false;
            player.coinsNumber -= 50;
            PlayerPrefs.SetInt("Coins", player.coinsNumber);
            GameObject.FindGameObjectWithTag("CoinsUI").GetComponent<CoinsUI>().PrintNewCoinsValue();
            player.health.MyCurrentValue = player.health.MyMaxValue;
            player.ifDied = false;
            deadBossMenu = false;
        }

        else
        diedText.text = "You don't have enough coins!";
    }

    private bool isEnemyInGame()
    {
        if (GameObject.FindGameObjectsWithTag("Enemy").Length + GameObject.FindGameObjectsWithTag("EnemyLeader").Length <= 5)
        return true;
        else
        return false;
    }

    /// <summary>
    /// Reopens the mutagen change that Save turned off.
    /// </summary>
    public void ContinueAfterKillingBoss()
    {
        isPaused = false;
        mutagenMenu = false;
        normalMenu = false;
        diedMenu = false;
        deadBossMenu = false;

        isPossibleToUseChange = true;
    }

    public void ChangeSound(bool value)
    {
        if(value == false)
        {
            if (PlayerPrefs.GetString("enableSounds") == "false")
            {
                FindObjectOfType<MusicManager>().MuteAll();
                PlayerPrefs.SetString("enableSounds", "true");
            }
            else
            {
                FindObjectOfType<MusicManager>().UnMute ();
                PlayerPrefs.SetString("enableSounds", "false");
            }
        }
    }

    /// <summary>
    /// A false toggle value mutes through MusicManager and true unmutes.
    /// </summary>
    public void ChangeMusic(bool value)
    {
        if(value == false)
        {
            FindObjectOfType<MusicManager>().MuteAll();
        }
        else
        {
            FindObjectOfType<MusicManager>().UnMute();
        }
    }

    /// <summary>
    /// Each teleport button reaches the Portal-tagged object at its own index (0 here, 1 and 2
    /// below). The scene must hold at least that many portals, or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void GoToBossRoomButton()
    {
        if(GameObject.Find("Boss(Clone)") == null)
        {
            isPaused = false;
            mutagenMenu = false;
            normalMenu = false;
            diedMenu = false;
            deadBossMenu = false;
            portalMenu = false;

            player.transform.position = GameObject.FindGameObjectsWithTag("Portal")[0].transform.position;
            teleportText.text = "Where do you wanna go?";
        }
        else
        {
            teleportText.text = "You have to kill the boss if you want to go there!";
        }
    }

    /// <summary>
    /// The maze room needs hasTreasure; otherwise the portal menu stays open with a hint.
    /// </summary>
    public void GoToMazeRoomButton()
    {
        if(player.hasTreasure)
        {
            isPaused = false;
            mutagenMenu = false;
            normalMenu = false;
            diedMenu = false;
            deadBossMenu = false;
            portalMenu = false;

            player.transform.position = GameObject.FindGameObjectsWithTag("Portal")[1].transform.position;
            teleportText.text = "Where do you wanna go?";
        }
        else
        {
            teleportText.text = "You have to collect treasure if you want to go there!";
        }
    }

    /// <summary>
    /// The start room has no condition.
    /// </summary>
    public void GoToStartRoomButton()
    {
        isPaused = false;
        mutagenMenu = false;
        normalMenu = false;
        diedMenu = false;
        deadBossMenu = false;
        portalMenu = false;

        player.transform.position = GameObject.FindGameObjectsWithTag("Portal")[2].transform.position;
    }

    /// <summary>
    /// Only key events are stored. The KeyCode name saved under "moveUp" is parsed by
    /// Player.GetInput every frame.
    /// </summary>
    public void ChangeWalkUpKey()
    {
        Event e = Event.current;
        
        if(e.isKey)
        {
            PlayerPrefs.SetString("moveUp", e.keyCode.ToString());
        }
    }
}
