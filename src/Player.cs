/*
 * Controls the player character. Each frame, GetInput clears direction and rebuilds it from key
 * bindings stored as KeyCode names in PlayerPrefs, and it fires bullets. Next the Character base
 * update runs, then checkObstacle applies lava damage and adds ice pushes. Nearby EnemyElf objects
 * can override speed. Upgrade levels under "specStats" and "coinsSpecStats" keys add speed at
 * Start, and damage and fire rate on each shot. MutagensMenu watches ifDied and coinsNumber to run
 * the death menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : Character
{
    /// <summary>
    /// Read by the face HUD and the menus; Update flags death only when the current value equals
    /// exactly 0.
    /// </summary>
    [SerializeField]
    public Stat health;

    [SerializeField]
    private float initHealth;

    [SerializeField]
    private float maxHealth;

    [SerializeField]
    public Level lvl;

    [SerializeField]
    private GameObject bullet;

    [SerializeField]
    public int coinsNumber;

    public bool isUsingSpecialAction;

    [SerializeField]
    public GameManager gameManager;

    /// <summary>
    /// Base bonus damage copied into every bullet before the upgrade bonuses are added.
    /// </summary>
    private int dmgBuffDebuff;

    public int DMGBuffDebuff
    {
        get
        {
            return dmgBuffDebuff;
        }

        set
        {
            dmgBuffDebuff = value;
        }
    }

    public delegate void SpecialDelegate();

    /// <summary>
    /// Called on Space, so it must be assigned before then or the call throws a
    /// NullReferenceException.
    /// </summary>
    public SpecialDelegate SpecialAction;

    /// <summary>
    /// Seconds added to Time.time to get timeStamp, and also sent to the cooldown UI as its fill
    /// value.
    /// </summary>
    public float cooldown;

    public bool isReflecting;

    public bool canShoot = true;

    private int test;

    public Vector3 mouseVector;

    public float x, y;

    private Vector2 shootVector;

    public bool mouseShooting;

    public GameObject sword;

    public GameObject barrier;

    public Text coinsCounter;

    public bool bluekey;
    public bool greenkey;
    public bool orangekey;
    public bool yellowkey;
    public bool bossKey;

    /// <summary>
    /// Shots are allowed only once Time.time passes this; Fire sets it.
    /// </summary>
    private float nextFire;

    private float timeStamp; //czy moze teraz uzywac specjalnej umiejetnosci (jeszcze nie jest na cooldownie)

    private GameObject promptImage;
    private Text promptText;


    public bool ifDied;

    MusicManager musicManager;

    public GameObject fireEffect;

    public bool isPossibleToTeleport;

    public bool hasTreasure;

    public bool attack;

    /// <summary>
    /// While attack is true, the damage layer shows for this many seconds before the layers reset;
    /// timerTime refills it.
    /// </summary>
    private float timer = 0.5f;

    private float timerTime = 0.5f;

    // The speed that the elves hand back once the last of them is gone; 0 when there is none to
    // hand back.
    private float tmpSpeed;

    protected override void Start()
    {
        musicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
        musicManager.PlayGameMusic();

        coinsNumber = 0; 
        base.Start();

        // Mouse aiming costs health: with initHealth 100, mouse shooting starts at 50 and keyboard
        // shooting at 150, with max adjusted the same way.
        if (PlayerPrefs.GetString("mouseShooting") == "true")
            health.Initialize(initHealth - 50, maxHealth - 50);
        else
            health.Initialize(initHealth + 50, maxHealth + 50);

        if(PlayerPrefs.HasKey("PlayerSpeed"))
        {
            specialSpeed = PlayerPrefs.GetFloat("PlayerSpeed");
        }

        // Both upgrade keys add one speed unit per level; levels 2 and 1 add 3.
        if (PlayerPrefs.HasKey("specStats0"))
        {
            speed += PlayerPrefs.GetInt("specStats0");
        }
        if (PlayerPrefs.HasKey("coinsSpecStats0"))
        {
            speed += PlayerPrefs.GetInt("coinsSpecStats0");
        }

        if (PlayerPrefs.HasKey("Coins"))
        {
            coinsNumber = PlayerPrefs.GetInt("Coins");
        }
        else
        {
            coinsNumber = 0;
        }


        promptImage = GameObject.Find("PromptImage");
        promptText = GameObject.Find("PromptText").GetComponent<Text>();
        // The integer Range excludes its upper bound, so random is 1, 2 or 3 and each picks one
        // hint. Invoke finds HidePromptImage by name, so renaming that method breaks the 2-second
        // hide.
        int random = Random.Range(1, 4);

        if(random == 1)
        {
            promptText.text = "Try to get cyan\ncombination of mutagens\nto raise defensive skills";
        }
        else if(random == 2)
        {
            promptText.text = "Try to get pink\ncombination of mutagens\nto raise offensive skills";
        }
        else if(random == 3)
        {
            promptText.text = "Try to get yellow\ncombination of mutagens\nto change enemies behaviour";
        }


        Invoke("HidePromptImage", 2f);
    }

    protected override void Update()
    {


        GetInput();
        base.Update();

        if (health.MyCurrentValue == 0)
        {
            ifDied = true;
        }

        checkObstacle();
        // Reread every frame, so a menu toggle takes effect at once; with no stored key, keyboard
        // shooting is used.
        if (PlayerPrefs.HasKey("mouseShooting"))
        {

            if (PlayerPrefs.GetString("mouseShooting") == "true")
                mouseShooting = true;
            else
                mouseShooting = false;
        }
        else
        {
            Debug.Log("Nie widze mozliwosci strzelania");
            mouseShooting = false;
        }

        // When an EnemyElf exists its slow flag or playerSpeed overrides speed; on the first frame
        // with none, speed goes back to that playerSpeed and then keeps its current value.
        if (FindObjectOfType<EnemyElf>())
        {
            EnemyElf closest = FindClosestEnemy();
            tmpSpeed = closest.playerSpeed;
            // The slow flag overrides to a fixed speed of 2 instead of the elf's playerSpeed.
            if (closest.slow)
            {
                speed = 2;
            }
            else
            {                
                speed = closest.playerSpeed;
            }
         }
        else if (tmpSpeed != 0)
        {
            speed = tmpSpeed;
            tmpSpeed = 0;
        }


        // The damage layer runs while timer counts down from 0.5, then attack clears and timer is
        // refilled.
        if (attack == true)
        {
            if (timer > 0)
            {
                ActivateLayer("Dmg Idle Layer");
                timer -= Time.deltaTime;
            }
            else if (timer < 0)
            {

                if (isMoving)
                {
                    ActivateLayer("Idle Layer");
                }
                if (isMoving)
                {
                    ActivateLayer("Walk Layer");
                }
                attack = false;
                timer = timerTime;
            }
        }
    }

    private void HidePromptImage()
    {
        promptImage.SetActive(false);
    }

    public void checkObstacle()
    {
        // Each touched Lava-tagged BoxCollider2D costs 1 health per frame, so damage depends on
        // frame rate: at 60 fps one tile costs 60 per second.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Lava").Length; ++i)
        {
            if (GetComponent<Rigidbody2D>().IsTouching(GameObject.FindGameObjectsWithTag("Lava")[i].GetComponent<BoxCollider2D>()))
            {
                GetDmg(1);
            }
        }

        // The fire effect uses the "Lava" physics layer, not the tag used for damage.
        if (GetComponent<Rigidbody2D>().IsTouchingLayers(LayerMask.GetMask("Lava")))
        {
            fireEffect.SetActive(true);
        }
        else
        {
            fireEffect.SetActive(false);
        }

        // Every touched ice tile adds its unit vector, so touching two IceDown tiles adds down
        // twice. direction is cleared at the next GetInput.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("IceDown").Length; ++i)
        {

            if (GetComponent<Rigidbody2D>().IsTouching(GameObject.FindGameObjectsWithTag("IceDown")[i].GetComponent<BoxCollider2D>()))
            {
                direction += Vector2.down;
            }
        }
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("IceUp").Length; ++i)
        {

            if (GetComponent<Rigidbody2D>().IsTouching(GameObject.FindGameObjectsWithTag("IceUp")[i].GetComponent<BoxCollider2D>()))
            {
                direction += Vector2.up;
            }
        }

        for (int i = 0; i < GameObject.FindGameObjectsWithTag("IceRight").Length; ++i)
        {

            if (GetComponent<Rigidbody2D>().IsTouching(GameObject.FindGameObjectsWithTag("IceRight")[i].GetComponent<BoxCollider2D>()))
            {
                direction += Vector2.right;
            }
        }

        for (int i = 0; i < GameObject.FindGameObjectsWithTag("IceLeft").Length; ++i)
        {

            if (GetComponent<Rigidbody2D>().IsTouching(GameObject.FindGameObjectsWithTag("IceLeft")[i].GetComponent<BoxCollider2D>()))
            {
                direction += Vector2.left;
            }
        }
    }

    void GetInput()
    {
        // Reset first, so movement comes only from keys held this frame plus ice added later.
        direction = Vector2.zero;
        
        if (Input.GetMouseButton(0) && Time.time > nextFire && mouseShooting == true && canShoot == true)
        {

            mouseVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The aim is the normalized vector from the player to the mouse's world point, so
            // bullet speed does not depend on cursor distance.
            Fire((mouseVector - transform.position).normalized);

        }


        // Every movement and shooting key must be stored as a valid KeyCode name, or Enum.Parse
        // throws.
        if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("moveUp"))))
        {
            direction += Vector2.up;
        }

        if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("moveLeft"))))
        {
            direction += Vector2.left;
        }

        if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("moveDown"))))
        {
            direction += Vector2.down;
        }

        if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("moveRight"))))
        {
            direction += Vector2.right;
        }


        // Only one shot leaves per frame as long as the computed delay is positive: the first Fire
        // moves nextFire ahead, so with right and up both held only right fires.
        if (mouseShooting == false && canShoot == true)
        {
            //shooting up, down, left, right
            if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("shootRight"))) && Time.time > nextFire)
            {
                Fire(Vector2.right);
            }
            if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("shootDown"))) && Time.time > nextFire)
            {
                Fire(Vector2.down);
            }

            if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("shootLeft"))) && Time.time > nextFire)
            {
                Fire(Vector2.left);
            }
            if (Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("shootUp"))) && Time.time > nextFire)
            {
                Fire(Vector2.up);
            }
        }
        
        // timeStamp gates the special action. For example, a cooldown of 5 used at 10 s allows the
        // next use after 15 s.
        if (Input.GetKeyDown(KeyCode.Space) && Time.time > timeStamp)
        {
            SpecialAction();
            timeStamp = Time.time + cooldown;

            GameObject.FindGameObjectWithTag("SpecialActionCDUI").GetComponent<SPecialActionCDUI>().currentFill = cooldown;
            GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = true;
        }

        // Holding P zooms the main camera out to size 10; releasing it returns to 5.
        if (Input.GetKeyDown(KeyCode.P))
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = 10;
        }

        if (Input.GetKeyUp(KeyCode.P))
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = 5;
        }
    }




    public void GetDmg(int dmg)
    {
        health.MyCurrentValue -= dmg;
    }

    /// <summary>
    /// Damage is DMGBuffDebuff plus 5 per "specStats5" level plus 1 per "specStats2" level, across
    /// both key families. Buff 0 with specStats5 at 2 and specStats2 at 3 gives 13.
    /// </summary>
    void Fire(Vector2 direction)
    {
        GameObject bulletClone = Instantiate(bullet, transform.position, transform.rotation);
        Bullet bulletScript = bulletClone.GetComponent<Bullet>();
        bulletScript.Direction = direction;
        bulletScript.creator = gameObject;
        bulletScript.extendedDMG = DMGBuffDebuff;

        if(PlayerPrefs.HasKey("specStats5"))
        {
            bulletScript.extendedDMG += PlayerPrefs.GetInt("specStats5") * 5;
        }
        if (PlayerPrefs.HasKey("coinsSpecStats5"))
        {
            bulletScript.extendedDMG += PlayerPrefs.GetInt("coinsSpecStats5") * 5;
        }
        if (PlayerPrefs.HasKey("specStats2"))
        {
            bulletScript.extendedDMG += PlayerPrefs.GetInt("specStats2");
        }
        if (PlayerPrefs.HasKey("coinsSpecStats2"))
        {
            bulletScript.extendedDMG += PlayerPrefs.GetInt("coinsSpecStats2");
        }

        // Each specStats4 level cuts the delay by 10%. Levels 2 and 1 give 0.7, so a FireRate of
        // 0.5 means the next shot is 0.35 s later.
        float fireRateMultiplier = 1f;

        if(PlayerPrefs.HasKey("specStats4"))
        {
            fireRateMultiplier -= 0.1f * PlayerPrefs.GetInt("specStats4");
        }
        if(PlayerPrefs.HasKey("coinsSpecStats4"))
        {
            fireRateMultiplier -= 0.1f * PlayerPrefs.GetInt("coinsSpecStats4");
        }

        nextFire = Time.time + bulletScript.FireRate * fireRateMultiplier;
    }

    /// <summary>
    /// A change that would reach zero or below sets speed to 2. For example, speed 3 with value -5
    /// gives 2.
    /// </summary>
    public void ChangeSpeed(int value)
    {
        if(speed + value <= 0)
        {
            speed = 2;
        }
        else
        {
            speed += value;
        }

    }

    /// <summary>
    /// Max health floors at 10. Current health gets a tenth of value, truncated: 25 adds 2, and -5
    /// gives (int)-0.5, which is 0.
    /// </summary>
    public void ChangeHealth(int value)
    {
        if(health.MyMaxValue + value <= 0)
        {
            health.MyMaxValue = 10;
        }
        else
        {
            health.MyMaxValue += value;
        }

        health.MyCurrentValue += (int)(0.1 * value) ;
    }

    private void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
        
    }

    /// <summary>
    /// MutagensMenu.BackToStart calls this before loading the start scene.
    /// </summary>
    public void GameOver()
    {
        Destroy(gameObject);
    }

    private void DeleteAll()
    {
        Restart();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Only the in-memory count changes; this method does not write the "Coins" key.
    /// </summary>
    public void addCoinAndSetText()
    {
        coinsNumber++;
        GameObject.FindGameObjectWithTag("CoinsUI").GetComponent<CoinsUI>().PrintNewCoinsValue();
    }

    private IEnumerator ActionCooldown(float time)
    {
        SpecialAction();
        isUsingSpecialAction = true;
        yield return new WaitForSeconds(time);
    }


    /// <summary>
    /// Compares squared distances, which rank the same as distances without a square root. Returns
    /// null when no EnemyElf exists, which is why Update first checks FindObjectOfType.
    /// </summary>
    public EnemyElf FindClosestEnemy()
    {
        EnemyElf[] gos;

        gos = FindObjectsOfType<EnemyElf>();

        EnemyElf closest = null;

        float distance = Mathf.Infinity;

        Vector3 position = transform.position;

        foreach (EnemyElf go in gos)
        {

            Vector3 diff = go.transform.position - position;

            float curDistance = diff.sqrMagnitude;

            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
}
