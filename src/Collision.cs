/*
 * Handles every trigger the player's collider enters and branches on the other object's tag.
 * Pickups such as coins, hearts, keys, mutagens and treasure change Player state and the UI. Exit
 * triggers move the player one room over, and enemy bullets either damage the player or are
 * reflected. Start caches the popup UI objects by name and hides them; popups are later shown and
 * then hidden after keyCollectDelay seconds through Invoke. Colored keys and the boss key work by
 * switching lock colliders between trigger and solid.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Needs a Player component on the same object, since Start reads it with GetComponent and nearly
/// every branch writes to it.
/// </summary>
public class Collision : MonoBehaviour
{
    Player player;

    [SerializeField]
    GameObject lockedDoor;
    
    [SerializeField]
    Sprite openedDoor;

    Text keyCollectText;

    Text coinCollectText;

    GameObject keyCollectImage;

    GameObject timerImage;

    Text timeText;

    Text escapeText;

    /// <summary>
    /// True from the MazePrize pickup until the player leaves through a north, south, west or east
    /// exit; only those four exits read it.
    /// </summary>
    bool ifTimer;

    /// <summary>
    /// Seconds each popup stays visible before its Invoke'd hide method runs; the heart, maze,
    /// key-hint and portal messages all share it.
    /// </summary>
    float keyCollectDelay = 3f;

    Timer timer;

    /// <summary>
    /// Indexed by casting ColorKeys values, so the array order set in the Inspector must match that
    /// enum's order.
    /// </summary>
    [SerializeField]
    KeyUI[] colorKeys;

    [SerializeField]
    KeyUI bossKey;

    /// <summary>
    /// Set on the first yellow key pickup so the strategy hint appears only once for this
    /// component.
    /// </summary>
    bool ifDisplayStrategyText;

    GameObject strategyImage;

    Text strategyText;

    MusicManager musicManager;

    /// <summary>
    /// Each GameObject.Find runs before the matching SetActive(false) because Find does not return
    /// inactive objects. All the named UI objects must therefore be active when the scene loads, or
    /// Find returns null and the chained GetComponent or SetActive throws.
    /// </summary>
    public void Start()
    {
        musicManager = FindObjectOfType<MusicManager>();
        player = GetComponent<Player>();
        keyCollectImage = GameObject.Find("KeyImage");
        keyCollectText = GameObject.Find("KeyText").GetComponent<Text>();
        keyCollectImage.SetActive(false);
        timeText = GameObject.Find("TimerText").GetComponent<Text>();
        escapeText = GameObject.Find("EscapeText").GetComponent<Text>();
        timerImage = GameObject.Find("TimerImage");
        timerImage.SetActive(false);
        strategyImage = GameObject.Find("StrategyImage");
        strategyText = GameObject.Find("StrategyText").GetComponent<Text>();
        strategyImage.SetActive(false);

    }

    /// <summary>
    /// These three methods are called only by name through Invoke, so renaming them stops the
    /// delayed hides without any compile error.
    /// </summary>
    void HideKeyCollectImage()
    {
        keyCollectImage.SetActive(false);
    }

    void HideTimerImage()
    {
        timerImage.SetActive(false);
    }
    void HideStrategyImage()
    {
        strategyImage.SetActive(false);
    }

    /// <summary>
    /// Tags are tested with separate if statements rather than else-if. A GameObject carries one
    /// tag, so one block runs per call.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            // Saves the count one above the current value before addCoinAndSetText runs, so a coin
            // taken while holding 4 saves 5.
            PlayerPrefs.SetInt("Coins", player.coinsNumber+1);
            musicManager.PlayCoinSound();
            player.addCoinAndSetText();
            Destroy(other.gameObject);
            Debug.Log(player.coinsNumber);
        }
        if (other.gameObject.CompareTag("Heart"))
        {
            musicManager.PlayHealthSound();
            Destroy(other.gameObject);
            player.health.MyCurrentValue += 50;
            // Reuses the key popup to show the health gain, then hides it after keyCollectDelay, 3
            // seconds by default.
            keyCollectImage.SetActive(true);
            keyCollectText.text = "Health +50";
            Invoke("HideKeyCollectImage", keyCollectDelay);
        }
        if (other.gameObject.CompareTag("Item"))
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("LeftExit"))
        {
            // Unlike the direction exits, this sets y to an absolute 19 and shifts x by 21, so
            // entering at x = 30 puts the player at (9, 19).
            player.transform.position = new Vector3(player.transform.position.x - 21, 19, 0); 
        }
        if (other.gameObject.CompareTag("NorthExit"))
        {
            // Ordinary exits move the player 15.6 units.
            player.transform.position = new Vector3(player.transform.position.x,
                           player.transform.position.y + 15.6f, 0f);

            // Only the first ordinary exit after the MazePrize pickup settles the maze timer; both
            // branches hide the timer and clear ifTimer, so later exits skip this block.
            if (ifTimer==true)
            {
                // timeText must hold text that float.Parse can read, or this throws; a reading of
                // 0 or below means time ran out and no prize is paid.
                if (float.Parse(timeText.text)>0)
                {
                    // Adds 5 directly and rewrites the counter without going through
                    // addCoinAndSetText or PlayerPrefs, so with 12 coins the counter reads "x 17".
                    player.coinsNumber = player.coinsNumber + 5;

                    player.coinsCounter.text = "x " + player.coinsNumber.ToString();

                    timerImage.SetActive(false);

                    keyCollectImage.SetActive(true);
                    keyCollectText.text = "Maze Room prize\nCoins: +5";
                    Invoke("HideKeyCollectImage", keyCollectDelay);
                    ifTimer = false;
                }
                else
                {
                    timerImage.SetActive(false);
                    ifTimer = false;
                }
            }
            
        }

        // Settles the timer the same way as the north exit; the four ordinary exit blocks differ
        // only in the direction of the 15.6-unit move.
        if (other.gameObject.CompareTag("SouthExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x,
                           player.transform.position.y - 15.6f, 0f);

            if (ifTimer == true)
            {
                if (float.Parse(timeText.text) > 0)
                {
                    player.coinsNumber = player.coinsNumber + 5;

                    player.coinsCounter.text = "x " + player.coinsNumber.ToString();

                    timerImage.SetActive(false);

                    keyCollectImage.SetActive(true);
                    keyCollectText.text = "Maze Room prize\nCoins: +5";
                    Invoke("HideKeyCollectImage", keyCollectDelay);
                    ifTimer = false;
                }
                else
                {
                    timerImage.SetActive(false);
                    ifTimer = false;
                }
            }
        }
        if (other.gameObject.CompareTag("WestExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x - 15.6f,
                           player.transform.position.y, 0f);
            if (ifTimer == true)
            {
                if (float.Parse(timeText.text) > 0)
                {
                    player.coinsNumber = player.coinsNumber + 5;

                    player.coinsCounter.text = "x " + player.coinsNumber.ToString();

                    timerImage.SetActive(false);

                    keyCollectImage.SetActive(true);
                    keyCollectText.text = "Maze Room prize\nCoins: +5";
                    Invoke("HideKeyCollectImage", keyCollectDelay);
                    ifTimer = false;
                }
                else
                {
                    timerImage.SetActive(false);
                    ifTimer = false;
                }
            }

        }
        if (other.gameObject.CompareTag("EastExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x + 15.6f,
                            player.transform.position.y, 0f);
            if (ifTimer == true)
            {
                if (float.Parse(timeText.text) > 0)
                {
                    player.coinsNumber = player.coinsNumber + 5;

                    player.coinsCounter.text = "x " + player.coinsNumber.ToString();

                    timerImage.SetActive(false);

                    keyCollectImage.SetActive(true);
                    keyCollectText.text = "Maze Room prize\nCoins: +5";
                    Invoke("HideKeyCollectImage", keyCollectDelay);
                    ifTimer = false;
                }
                else
                {
                    timerImage.SetActive(false);
                    ifTimer = false;
                }
            }

        }

        // Locked exits move the player 15.8 units instead of 15.6; the boss key pickup is what
        // turns their colliders into triggers.
        if (other.gameObject.CompareTag("LockedEastExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x + 15.8f,
                            player.transform.position.y, 0f);
        }
        if (other.gameObject.CompareTag("LockedSouthExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x,
                              player.transform.position.y - 15.8f, 0f);
        }
        if (other.gameObject.CompareTag("LockedNorthExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x,
                               player.transform.position.y + 15.8f, 0f);
        }
        if (other.gameObject.CompareTag("LockedWestExit"))
        {
            player.transform.position = new Vector3(player.transform.position.x - 15.8f,
                            player.transform.position.y, 0f);
        }
        if (other.gameObject.CompareTag("EnemyBullet"))
        {
            // While reflecting, the bullet's shooter takes double the bullet's Damage and is
            // flagged as hit, and the player takes nothing; a Damage of 5 costs the shooter 10
            // health. The bullet is not destroyed in this branch.
            if (player.isReflecting)
            {
                // A shooter that is already gone takes nothing.
                if (other.GetComponent<Bullet>().creator != null)
                {
                    // The creator must carry both EnemyStat and EnemyShooter, otherwise
                    // GetComponent returns null and the assignment throws.
                    other.GetComponent<Bullet>().creator.GetComponent<EnemyStat>().enemyHealth -= other.GetComponent<Bullet>().Damage * 2;
                    other.GetComponent<Bullet>().creator.GetComponent<EnemyShooter>().getDMG = true;
                }
                player.attack = false;
            }
            else if(tag != "Immune")
            {
                Bullet bulletScript = other.GetComponent<Bullet>();
                player.GetDmg(bulletScript.Damage);
                Destroy(other.gameObject);
                player.attack = true;
            }
        }

        // At most two mutagens are held. The pickup is destroyed only when it is accepted, so a
        // refused one stays in the scene.
        if (other.gameObject.CompareTag("Mutagen"))
        {if(player.gameManager.mutagenScript.numberOfMutagens < 2)
            {
                musicManager.PlayCoinSound();
                Mutagen mut = other.gameObject.GetComponent<Mutagen>();
                player.gameManager.mutagenScript.AddMutagens(mut);
                player.gameManager.mutagenScript.MadeChange();
                Destroy(other.gameObject);
            }
            else
            {
                Debug.Log("Za duzo mutagenow = " + player.gameManager.mutagenScript.numberOfMutagens);
                player.gameManager.mutagenScript.tooManyMutagens();
            }

            
            
        }

        // A lock opens only if the KeyUI slot reports the key as held. Opening destroys the
        // touched lock, spends the key and makes every blue lock solid again, so the next lock
        // needs another key. Destroy takes effect at the end of the frame, so the search below
        // still finds the touched lock.
        if (other.gameObject.CompareTag("LockBlue"))
        {
            if(colorKeys[(int)ColorKeys.Blue].playerHasKey)
            {
                Destroy(other.gameObject);
                player.bluekey = false;
                colorKeys[(int)ColorKeys.Blue].UsedKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockBlue").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockBlue")[i].GetComponent<BoxCollider2D>().isTrigger = false;
                }
            }
        }
        // A key is taken only when none of that color is held, so a second blue key stays on the
        // floor. Taking one makes every blue lock a trigger, so walking into a lock reaches the
        // LockBlue branch.
        if (other.gameObject.CompareTag("KeyBlue"))
        {
            if(!player.bluekey)
            {
                Destroy(other.gameObject);
                player.bluekey = true;
                colorKeys[(int)ColorKeys.Blue].GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockBlue").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockBlue")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }

        // Green locks follow the same pattern as blue, checked against the Green slot of
        // colorKeys.
        if (other.gameObject.CompareTag("LockGreen"))
        {
            if (colorKeys[(int)ColorKeys.Green].playerHasKey)
            {
                Destroy(other.gameObject);
                player.greenkey = false;
                colorKeys[(int)ColorKeys.Green].UsedKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockGreen").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockGreen")[i].GetComponent<BoxCollider2D>().isTrigger = false;
                }
            }
        }
        // Green keys are picked up the same way as blue ones.
        if (other.gameObject.CompareTag("KeyGreen"))
        {
            if (!player.greenkey)
            {
                Destroy(other.gameObject);
                player.greenkey = true;
                colorKeys[(int)ColorKeys.Green].GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockGreen").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockGreen")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }
        // The boss key unlocks all four locked exit directions at once, and nothing in this method
        // clears player.bossKey afterwards.
        if (other.gameObject.CompareTag("KeyBoss"))
        {
            if (!player.bossKey)
            {
                Destroy(other.gameObject);
                player.bossKey = true;
                bossKey.GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockedEastExit").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockedEastExit")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }

                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockedWestExit").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockedWestExit")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }

                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockedSouthExit").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockedSouthExit")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }

                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockedNorthExit").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockedNorthExit")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }

        // Orange locks repeat the blue lock pattern.
        if (other.gameObject.CompareTag("LockOrange"))
        {
            if (colorKeys[(int)ColorKeys.Orange].playerHasKey)
            {
                Destroy(other.gameObject);
                player.orangekey = false;
                colorKeys[(int)ColorKeys.Orange].UsedKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockOrange").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockOrange")[i].GetComponent<BoxCollider2D>().isTrigger = false;
                }
            }
           
        }
        // Orange keys repeat the blue key pattern.
        if (other.gameObject.CompareTag("KeyOrange"))
        {
            if (!player.orangekey)
            {
                Destroy(other.gameObject);
                player.orangekey = true;
                colorKeys[(int)ColorKeys.Orange].GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockOrange").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockOrange")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }
        if (other.gameObject.CompareTag("LockYellow"))
        {
            if (colorKeys[(int)ColorKeys.Yellow].playerHasKey)
            {
                Destroy(other.gameObject);
                player.yellowkey = false;
                colorKeys[(int)ColorKeys.Yellow].UsedKey();

                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockYellow").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockYellow")[i].GetComponent<BoxCollider2D>().isTrigger = false;
                }
            }
        }
        // The first yellow key pickup also shows the strategy hint; once ifDisplayStrategyText is
        // set, the else-if branch does the same pickup without the hint.
        if (other.gameObject.CompareTag("KeyYellow"))
        {
            if (!player.yellowkey && !ifDisplayStrategyText)
            {
                Destroy(other.gameObject);
                player.yellowkey = true;
                colorKeys[(int)ColorKeys.Yellow].GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockYellow").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockYellow")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
        strategyImage.SetActive(true);
        strategyText.text = "Press P and think \nStrategy is the real key";
        Invoke("HideStrategyImage", keyCollectDelay);
                ifDisplayStrategyText = true;
            }
            else if(!player.yellowkey)
            {
                Destroy(other.gameObject);
                player.yellowkey = true;
                colorKeys[(int)ColorKeys.Yellow].GetKey();
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("LockYellow").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("LockYellow")[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }

        // Adds one coin straight to the counter, with no sound and no PlayerPrefs write.
        if(other.gameObject.CompareTag("SpecialPoint"))
        {
            Destroy(other.gameObject);
            player.coinsNumber = player.coinsNumber + 1;

            player.coinsCounter.text = "x " + player.coinsNumber.ToString();
        }

        // Starts the maze challenge: hasTreasure is set at once and the timer panel appears, and a
        // later ordinary exit decides the prize.
        if(other.gameObject.CompareTag("MazePrize"))
        {
            player.hasTreasure=true;       
            Destroy(other.gameObject); 
            timerImage.SetActive(true);
            escapeText.text = "Escape the maze \nbefore the time runs out\nif you want to keep the treasure";
            ifTimer = true;
        }

        if(other.gameObject.CompareTag("Portal"))
        {
            // A name ending in "(Clone)" is what Unity gives an instantiated copy, so the portal
            // works once no such Boss instance exists or once the player holds the treasure.
            if (GameObject.Find("Boss(Clone)") == null || player.hasTreasure==true)
            {
                player.isPossibleToTeleport = true;
                strategyImage.SetActive(true);
                strategyText.text = "Press L to activate portal";
                Invoke("HideStrategyImage", keyCollectDelay);
            }
            else
            {
                strategyImage.SetActive(true);
                strategyText.text = "Portals are not activated!\nFirstly collect treasure or\nkill the boss!";
                Invoke("HideStrategyImage", keyCollectDelay);
            }
        }
        
                
        }

            /// <summary>
            /// Reloads the scene that is currently loaded, which resets all scene state.
            /// </summary>
            void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }


}
