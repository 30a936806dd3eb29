/*
 * A boss enemy that fires rockets at the player in timed bursts, spawns elf enemies as it is hit,
 * and on death returns to game music, gives back the player's saved speed and awards experience.
 * Its health lives in EnemyStat and is lowered by BossCollider. Each Update copies the health to
 * the bar, checks for death and advances the firing cycle.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    private Player player;
    public EnemyStat stat;
    public GameObject rocket;
    public GameObject enemyElf;
    public GameObject bar;
    public float playerSpeed;
    private Vector2 direction;
    /// <summary>
    /// Length of a firing burst: 1.5 s for the first, 2 s for later ones.
    /// </summary>
    private float timer = 1.5f;
    /// <summary>
    /// Pause after a burst; it is reset to 4 s on every burst frame.
    /// </summary>
    private float secondTimer = 9.0f;
    private int howManyDamage;
    private float playerDistance;
    public float fireDelay = 0.5f;
    /// <summary>
    /// Time left to the next shot; it only counts down during bursts, so the first shot comes 1.0 s
    /// in.
    /// </summary>
    private float cooldownTimer = 1.0f;
    public EnemyElf[] elfEnemies;
    public Stat bossStatForBar;
    private MusicManager musicManager;

    void Start()
    {
       musicManager = FindObjectOfType<MusicManager>();
       bar = GameObject.Find("HealthBarEnemy");
       stat = GetComponent<EnemyStat>();
       bossStatForBar = GameObject.Find("BossHealth").GetComponent<Stat>();
       stat.enemyHealth = 1500.0f;
       bossStatForBar.Initialize(stat.enemyHealth, 1550.0f);
       // The large mass keeps collisions from pushing the boss much.
       GetComponent<Rigidbody2D>().mass = 1000.0f;
       player = FindObjectOfType<Player>();
       // Saved so CheckingIsDead can give the player this speed back.
       playerSpeed = player.speed;
       stat = GetComponent<EnemyStat>();
       GetComponent<Rigidbody2D>().freezeRotation = true;
       bar.SetActive(false);
    }
    
    void Update()
    {
        bossStatForBar.Initialize(stat.enemyHealth, 1500.0f);
        CheckingIsDead();
        Shooting();
    }

    public void CheckingHealth()
    {
        int elfCount = 0;
        elfEnemies = FindObjectsOfType<EnemyElf>();
        foreach (EnemyElf elf in elfEnemies)
        {
            elfCount++;
        }
        // Four elves spawn at the boss whenever fewer than six exist, so up to nine can be alive
        // after one call.
        if (elfCount < 6)
        {
            for (int i = 0; i < 4; i++)
            {
                AddEnemy();
            }
        }
    }

    private void AddEnemy()
    {
        Instantiate(enemyElf, transform.position, transform.rotation);
    }

    public void CheckingIsDead()
    {
        if (stat.enemyHealth <= 0)
        {
            musicManager.PlayGameMusic();
            player.speed = playerSpeed;
            player.lvl.AddExp(50.0f);
            // Destruction happens at the end of the frame, so the bar line below still runs.
            DestroyObject(gameObject);
            bar.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet") || other.name== "Rocket(Clone)" || other.CompareTag("Sword"))
        {
            bar.SetActive(true);
            howManyDamage++;
            if (howManyDamage == 1)
            {
               musicManager.PlayBattleMusic();
            }
            // The extra increment moves the count off a multiple of five: hit 5 spawns and leaves
            // 6, and hit 9 reaches 10, so spawns come on hits 5, 9, 13 and so on.
            if (howManyDamage % 5== 0)
            {
                CheckingHealth();
                howManyDamage++;
            }
        }
    }

    void Shooting()
    {
        // While timer runs, a rocket fires every fireDelay seconds; then the boss waits
        // secondTimer's 4 s, then starts a 2 s burst.
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            cooldownTimer -= Time.deltaTime;
            if (cooldownTimer <= 0)
            {
                cooldownTimer = fireDelay;
                Fire();
            }
            secondTimer = 4.0f;
        }
        else if (secondTimer > 0)
        {
            secondTimer -= Time.deltaTime;
        }
        else
        {
            timer = 2.0f;
        }
    }

    void Fire()
    {
        GameObject desiredRocket = Instantiate(rocket, transform.position, transform.rotation);
        Bullet b = desiredRocket.GetComponent<Bullet>();
        direction = player.transform.position - transform.position;
        b.Direction = direction;
        // Bullet destroys itself once it is more than 6 units from this creator.
        b.creator = gameObject;
    }
}
