/*
 * Drives a ranged enemy that chases the player, fires bullets on a cooldown and briefly swaps to a
 * hurt sprite when a player bullet enters its trigger. Enemies tagged EnemyLeader restyle every
 * shooter within 20 units each frame. When a leader dies, the shooters near it switch to a faster,
 * red-bullet, longer-sighted angry mode. These changes are written straight into other instances'
 * fireDelay, bullet, sprite and stat fields, so a shooter near a living leader has fireDelay and
 * bullet overwritten every frame. Health is lowered by EnemyShooterCollider, and because Destroy
 * is deferred, Update's later steps still run in the frame of death.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyShooter : MonoBehaviour
{
    public float shootingDistance = 7f; // distanse player is seeing enemy and try to shoot
    /// <summary>
    /// Upper bound for the shot roll in Fire, giving values from 1 to 5.
    /// </summary>
    private int rangeOfRandom = 5;
    public GameObject bullet;
    public GameObject redBullet;
    public GameObject pinkBullet;
    public GameObject yellowBullet;
    public float fireDelay = 0.5f;  // how long delay in shouting
    public EnemyStat stat;
    private Player player;
    private Rigidbody2D rigidbody;
    private BoxCollider2D boxCollider;
    public Sprite angryEnemySprite;
    public Sprite shooterGotDMG;
    public Sprite shooter;
    public Sprite angryShooterGotDMG;
    private Vector2 direction;
    private float playerDistance;
    /// <summary>
    /// Starts at 0, so the first shot goes out on the first frame the player is in range.
    /// </summary>
    private float cooldownTimer;
    private float nextFire;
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
    public GameObject coin;

    public GameObject heart;
    public bool getDMG;
    /// <summary>
    /// Length of the hurt-sprite flash; timerTime is the value timer is refilled with.
    /// </summary>
    private float timer = 0.07f;
    private float timerTime = 0.07f;



    // Start is called before the first frame update
    void Start()
    {
        GetComponent<EnemyShooter>().fireDelay = 0.7f; //"strzela co 0,7s" kiedy normalny dzialo
        GetComponent<EnemyStat>().chaseDistance = 6f;// ile od gracza jest daleko, kiedy player widzi przeciwnika
        stat = GetComponent<EnemyStat>();
        player = FindObjectOfType<Player>();
        rigidbody = GetComponent<Rigidbody2D>();
        boxCollider = player.GetComponent<BoxCollider2D>();
        rigidbody.freezeRotation = true;
        rigidbody.mass = 1000;
    }

    // Update is called once per frame
    void Update()
    {
        CheckingIsDead();
        CheckingIfLeaderIsAround();
        CheckingLeaderIsDead();
        Chase();

        if (getDMG == true)
        {
            // At 60 frames per second the 0.07 s flash covers five frames: 0.07 falls to about
            // 0.003 after four, the fifth takes it below zero, and the sixth restores the sprite.
            if (timer > 0)
            {
                // Only the normal and angry sprites have hurt variants, and any other sprite is
                // left as it is.
                if (GetComponent<SpriteRenderer>().sprite == shooter)
                {
                    GetComponent<SpriteRenderer>().sprite = shooterGotDMG;
                }
                if (GetComponent<SpriteRenderer>().sprite == angryEnemySprite)
                {
                    GetComponent<SpriteRenderer>().sprite = angryShooterGotDMG;
                }
                timer -= Time.deltaTime;
            }
            else if (timer < 0)
            {
                if (GetComponent<SpriteRenderer>().sprite == shooterGotDMG)
                {
                    GetComponent<SpriteRenderer>().sprite = shooter;
                }
                if (GetComponent<SpriteRenderer>().sprite == angryShooterGotDMG)
                {
                    GetComponent<SpriteRenderer>().sprite = angryEnemySprite;
                }
                getDMG = false;
                timer = timerTime;

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // Only starts the flash; the health loss for the same hit is applied by
            // EnemyShooterCollider.
            getDMG = true;
        }
    }
    public void CheckingIsDead()
    {
        if (stat.enemyHealth <= 0)
        {
            var position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
            player.lvl.AddExp(20);
            DestroyObject(gameObject);
            // A coin is only tried when the heart roll fails, so at most one pickup drops.
            if (RandomDrop.get30Percent())
            {
                Instantiate(heart, position, Quaternion.identity);
            }
            else if (RandomDrop.get50Percent())
            {
                Instantiate(coin, position, Quaternion.identity);
            }
        }
    }
    public void CheckingLeaderIsDead()
    {
        if (stat.enemyHealth <= 0)
        {
            // kiedy zabity jest leader chce osłabic enemiesy w sąsiedztwie
            if (gameObject.tag == "EnemyLeader")
            {
                EnemyShooter[] currentEnemiesInRoom = FindObjectsOfType<EnemyShooter>();
                foreach (EnemyShooter EnemyInRoom in currentEnemiesInRoom)
                {
                    if (Vector2.Distance(transform.position, EnemyInRoom.transform.position) < 20)
                    {
                        // Angry mode fires every 0.4 s instead of 0.7 s, uses red bullets and
                        // chases from 10 units instead of 6.
                        EnemyInRoom.GetComponent<EnemyShooter>().fireDelay = 0.4f;
                        EnemyInRoom.GetComponent<SpriteRenderer>().sprite = angryEnemySprite;
                        EnemyInRoom.GetComponent<EnemyShooter>().stat.chaseDistance = 10f;
                        EnemyInRoom.bullet = redBullet;
                    }
                }
            }
            // Added for every shooter, not only leaders, so together with the 20 from
            // CheckingIsDead a kill grants 30.
            player.lvl.AddExp(10);
        }
    }

    public void CheckingIfLeaderIsAround()
    {
        // czy widzi innego leadera
        if (gameObject.tag == "EnemyLeader")
        {
            EnemyShooter[] currentEnemiesInRoom = FindObjectsOfType<EnemyShooter>();
            foreach (EnemyShooter EnemyInRoom in currentEnemiesInRoom)
            {
                if (Vector2.Distance(transform.position, EnemyInRoom.transform.position) < 20)
                {
                    // Shooters closer than 3 units to the leader, the leader included, get pink
                    // bullets every 0.5 s; those from 3 up to 20 units get yellow bullets every
                    // 0.7 s. This repeats each frame, so it overrides the angry-mode fireDelay and
                    // bullet but not the sprite or chase distance. Where two leaders share
                    // shooters, the one whose Update runs later wins.
                    if (Vector2.Distance(EnemyInRoom.transform.position, transform.position) < 3)
                    {
                        EnemyInRoom.bullet = pinkBullet;
                        EnemyInRoom.GetComponent<EnemyShooter>().fireDelay = 0.5f;
                    }
                    else
                    {
                        EnemyInRoom.GetComponent<EnemyShooter>().fireDelay = 0.7f;
                        EnemyInRoom.bullet = yellowBullet;
                    }

                }
            }
        }
    }
    private void Chase()
    {
        rigidbody.isKinematic = false;
        playerDistance = Vector2.Distance(player.transform.position, transform.position);

        // With the usual chase distance of 6 and shooting distance of 7: at 8 units nothing
        // happens, at 6.5 it only shoots, at 4 it moves and shoots, and at 2 it holds position and
        // shoots.
        if (playerDistance < stat.chaseDistance && playerDistance > 2.5f)
        {
            ChaseProcedure();
        }
        if (playerDistance < shootingDistance)
        {
            Shooting();
        }
        if (rigidbody.IsTouching(boxCollider))
        {
            rigidbody.isKinematic = true;
        }

    }

    private void ChaseProcedure()
    {
        //podstawowa procedura goniąca za graczem

        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, Time.deltaTime * stat.enemyMoveSpeed);

    }
    private void Shooting()
    {
        // The cooldown only counts down while the player is within shooting distance, so it pauses
        // while the player is out of range.
        cooldownTimer -= Time.deltaTime;
        if (cooldownTimer <= 0)
        {
            cooldownTimer = fireDelay;
            Fire();
        }
    }

    private void Fire()
    {
        // The integer Range excludes its maximum, so the roll is 1 to 5. A roll of 2 or 4 aims
        // straight at the player, while 1, 3 and 5 add an offset whose components are each -1 or 0
        // for the same reason.
        int randomBullets = Random.Range(1, 1 + rangeOfRandom);

        GameObject firedBullet = Instantiate(bullet, transform.position, transform.rotation);
        Bullet bulletScript = firedBullet.GetComponent<Bullet>();
        if (randomBullets % 2 == 0)
        {
            direction = player.transform.position - transform.position;
        }
        else
        {
            direction = player.transform.position - transform.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1));

        };
        // The direction is passed unnormalised, so its length is the distance to the player plus
        // any offset.
        bulletScript.Direction = direction;
        // Carries whatever was stored through DMGBuffDebuff, which is 0 unless set.
        bulletScript.extendedDMG = dmgBuffDebuff;
        bulletScript.creator = gameObject;
    }

}
