/*
 * Drives a suicide enemy that, once the player is within its chase distance, waits briefly, closes
 * in beside the player and, after half a second spent within one unit, spawns an explosion,
 * damages the player and removes itself. Health comes from the EnemyStat on the same object and is
 * lowered by EnemyBomberCollider. Update runs the death check before the chase, and because
 * Destroy only takes effect at the end of the frame, Chase still runs once in the frame the bomber
 * dies.
 */
using UnityEngine;

public class EnemyBomber : MonoBehaviour
{
    private Player player;
    private Rigidbody2D rigidbody;
    private BoxCollider2D boxCollider;
    public GameObject explosionEffect;
    private Vector2 direction;
    public EnemyStat stat;
    private float playerDistance;
    public GameObject coin;
    public GameObject heart;
    private float timer = 0.5f;
    private float secondTimer = 0.3f;
    private Animator myAnimator;

    // Start is called before the first frame update
    void Start()
    {
        stat = GetComponent<EnemyStat>();
        myAnimator = GetComponent<Animator>();
        // Overrides any chase distance set on the EnemyStat in the inspector.
        stat.chaseDistance = 5f;
        player = FindObjectOfType<Player>();
        rigidbody = GetComponent<Rigidbody2D>();
        // Holds the player's collider, not the bomber's; Chase tests contact against it.
        boxCollider = player.GetComponent<BoxCollider2D>();
        rigidbody.freezeRotation = true;
        rigidbody.mass = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfIsDead();
        Chase();
    }

    private void CheckIfIsDead()
    {
        if (stat.enemyHealth <= 0)
        {
            var position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
            player.lvl.AddExp(15);
            DestroyObject(gameObject);
            // At most one pickup spawns, because a coin is only tried when the heart roll fails.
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

    private void Chase()
    {
        // Reset every frame, so the body is kinematic only during frames in which it touches the
        // player's collider.
        rigidbody.isKinematic = false;
        playerDistance = Vector2.Distance(player.transform.position, transform.position);

        // Both Move and Explode need the player between 0.5 and 5 units away; at 0.4 units neither
        // runs, and Explode acts only between 0.5 and 1.
        if (playerDistance < stat.chaseDistance && playerDistance > 0.5)
        {
            Move();
            Explode();
        }

        if (rigidbody.IsTouching(boxCollider))
        {
            rigidbody.isKinematic = true;
        }
    }

    private void Move()
    {
        // secondTimer is never refilled, so the 0.3 s hold happens only on the first frames of the
        // first approach.
        if (secondTimer > 0)
        {
            secondTimer -= Time.deltaTime;
            return;
        }
        // Each frame makes two steps of up to 10 units per second: first toward the midpoint with
        // the player, then toward a point 0.9 units beside the player on the bomber's current
        // side. For example, a bomber at x 3 with the player at x 0 heads for x 0.9.
        if (transform.position.x - player.transform.position.x > 0)
        {
            transform.position = Vector2.MoveTowards(transform.position, (player.transform.position + transform.position) / 2, Time.deltaTime * 10f);
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position + new Vector3(0.9f, 0f), Time.deltaTime * 10f);
        }
        else
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0);
            transform.position = Vector2.MoveTowards(transform.position, (player.transform.position + transform.position) / 2, Time.deltaTime * 10f);
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position + new Vector3(-0.9f, 0f), Time.deltaTime * 10f);
        }
    }

    private void Explode()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < 1)
        {
            // timer is not refilled, so time spent within one unit adds up across separate
            // approaches until 0.5 s is reached.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                myAnimator.SetBool("Idle", false);
            }
            else
            {
                GameObject explosion = Instantiate(explosionEffect, transform.position, transform.rotation);
                Destroy(gameObject);
                // The explosion object removes itself after 2 seconds, while the bomber goes at
                // the end of this frame.
                Destroy(explosion.gameObject, 2f);
                player.GetDmg(20);
                player.attack = true;
            }
        }
    }
}
