/*
 * Drives a melee enemy that walks toward the player, bites on contact, flashes when hit and drops
 * loot on death. Each Update first forces the up sprite while enraged, then CheckingLeader handles
 * death, then chase moves and attacks. The current sprite also serves as state: spriteUp and
 * spriteDown decide which attack and hit sprites replace them, and timers swap them back.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    Player player;
    public EnemyStat stat;
    private float playerDistance;
    public Rigidbody2D rigidbody;
    private BoxCollider2D boxCollider;

    public Sprite spriteUp,spriteDown;
    public GameObject coin, heart;

    public Sprite spriteUpGotDMG, spriteDownGotDMG;
    public Sprite spriteAttack, spriteAttackDmg;
    public Sprite spriteRageAttack, spriteRageAttackDmg;
    public Sprite bite, biteDmg;

    /// <summary>
    /// Seconds spent in the attack pose before a bite lands; it is reset to 0.2 after each bite.
    /// </summary>
    private float timerAttack = 0.2f;
    public bool getDMG;
    /// <summary>
    /// Hit-flash countdown; timerTime holds the value it is reset to.
    /// </summary>
    private float timer = 0.07f;
    private float timerTime = 0.07f;
    bool attack;
    public bool rage;

    void Start()
    {
        stat = GetComponent<EnemyStat>();
        player = FindObjectOfType<Player>();
        rigidbody = GetComponent<Rigidbody2D>();
        // Holds the player's collider, not this enemy's; chase tests contact against it.
        boxCollider = player.GetComponent<BoxCollider2D>();

        rigidbody.freezeRotation = true;
        rigidbody.mass = 10;
    }

    void Update()
    {
        if(rage)
        {
            GetComponent<SpriteRenderer>().sprite = spriteUp;
        }
        CheckingLeader();
        chase();

        // While timer is positive, the facing sprites are swapped for their hit versions. Once
        // timer drops below zero the normal sprites return, getDMG clears and timer restarts at
        // 0.07.
        if (getDMG)
        {
            if (timer > 0)
            {
                if(GetComponent<SpriteRenderer>().sprite == spriteUp)
                {
                    GetComponent<SpriteRenderer>().sprite = spriteUpGotDMG;
                }
                if (GetComponent<SpriteRenderer>().sprite == spriteDown)
                {
                    GetComponent<SpriteRenderer>().sprite = spriteDownGotDMG;
                }

                timer = timer - Time.deltaTime;
            }
            else if (timer < 0)
            {
                if (GetComponent<SpriteRenderer>().sprite == spriteUpGotDMG)
                {
                    GetComponent<SpriteRenderer>().sprite = spriteUp;
                }
                if (GetComponent<SpriteRenderer>().sprite == spriteDownGotDMG)
                {
                    GetComponent<SpriteRenderer>().sprite = spriteDown;
                }

                getDMG = false;
                timer = timerTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("PlayerBullet"))
        {
            getDMG = true;
        }
    }

    public void CheckingLeader()
    {
        // Death is checked every frame from Update, so health lost from any source counts.
        if (stat.enemyHealth <= 0)
        {
            if(gameObject.tag == "EnemyLeader")
            {
                // The search also finds the leader itself at distance 0, so it too is enraged
                // before it is destroyed.
                Enemy[] enemies = FindObjectsOfType<Enemy>();
                foreach (Enemy e in enemies)
                {
                    if (Vector2.Distance(transform.position, e.transform.position) < 20)
                    {
                        e.GetComponent<Enemy>().stat.enemyMoveSpeed = 4;
                        e.rage = true;
                        
                    }
                }
            }
            // The position is copied before the destroy call so the drop spawns where the enemy
            // died.
            Vector3 position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
            DestroyObject(gameObject);
            // Each kill grants 10 experience.
            player.lvl.AddExp(10);

            // A heart drops when get30Percent is true; otherwise a coin drops when get50Percent is
            // true; otherwise nothing drops.
            if(RandomDrop.get30Percent())
            {
                Instantiate(heart, position, Quaternion.identity);
            }
            else if (RandomDrop.get50Percent())
            {
                Instantiate(coin, position, Quaternion.identity);
            }
        }
    }

    void chase()
    {
        // Kinematic is cleared every frame and set again only while touching the player, so the
        // body is held by physics only during contact.
        rigidbody.isKinematic = false;
        playerDistance = Vector2.Distance(player.transform.position, transform.position);

        // The enemy moves only when it is farther than 0.8 units and nearer than chaseDistance, so
        // it stops short of the player's centre.
        if (playerDistance < stat.chaseDistance && playerDistance > 0.8f)
        {
            chaseProcedure();
        }

        // While touching, the attack sprite shows for 0.2 seconds, then a bite deals 6 damage and
        // the pose resets. At 60 frames per second that is about 12 frames per bite. An up-facing
        // enemy uses the rage attack sprites and a down-facing one uses the normal attack sprites.
        if (rigidbody.IsTouching(boxCollider))
        {
            player.attack = true;
            rigidbody.isKinematic = true;
            if (timerAttack > 0)
            {
                if (getDMG)
                {
                    if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteUp)
                    {
                        gameObject.GetComponent<SpriteRenderer>().sprite = spriteRageAttackDmg;
                    }
                    else if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteDown)
                    {
                        gameObject.GetComponent<SpriteRenderer>().sprite = spriteAttackDmg;
                    }
                }
                else
                {
                    if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteUp)
                    {
                        gameObject.GetComponent<SpriteRenderer>().sprite = spriteRageAttack;
                    }
                    else if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteDown)
                    {
                        gameObject.GetComponent<SpriteRenderer>().sprite = spriteAttack;
                    }
                }                
                timerAttack = timerAttack - Time.deltaTime;
            }
            else if (timerAttack < 0)
            {
                player.GetDmg(6);
                if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteRageAttackDmg|| gameObject.GetComponent<SpriteRenderer>().sprite == spriteRageAttack)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = spriteUp;                  
                                  
                }
                else if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteAttack || gameObject.GetComponent<SpriteRenderer>().sprite == spriteAttackDmg)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = spriteDown;

                }

                timerAttack = 0.2f;
            }
        }
        else
        {
            // On leaving contact, the facing sprite is restored from whichever attack sprite is
            // showing.
            if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteRageAttackDmg || gameObject.GetComponent<SpriteRenderer>().sprite == spriteRageAttack)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = spriteUp;

            }
            else if (gameObject.GetComponent<SpriteRenderer>().sprite == spriteAttack || gameObject.GetComponent<SpriteRenderer>().sprite == spriteAttackDmg)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = spriteDown;

            }
        }
    }

    void chaseProcedure()
    {
        // MoveTowards caps each step at deltaTime times speed and never overshoots the player; at
        // speed 4 and 0.02 seconds a frame, each step is 0.08 units.
        transform.position = Vector2.MoveTowards(transform.position,player.transform.position, Time.deltaTime * stat.enemyMoveSpeed);
    }



}
