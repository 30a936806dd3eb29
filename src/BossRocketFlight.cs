/*
 * A homing rocket that turns toward the player each frame and explodes after 3 s or on touching
 * the player, dealing 20 damage.
 */
using UnityEngine;

public class BossRocketFlight : MonoBehaviour
{
    private Player player;
    public Transform target;
    public float speed = 5f;
    public float rotateSpeed = 200f;
    
    private Rigidbody2D rb;

    public GameObject explosionEffect;
    
    private float time;
    
    void Start()
    {
        player = FindObjectOfType<Player>();
        target = FindObjectOfType<Player>().transform;
        rb = GetComponent<Rigidbody2D>();
        // This changes the referenced effect itself, so every explosion made from it comes out at
        // half scale.
        explosionEffect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    void Update()
    {
        Vector2 direction = (Vector2)target.position - rb.position;
        direction.Normalize();

        // The cross product's z sign shows which side the target is on. Example: target to the
        // right, direction (1, 0), up (0, 1) gives z = 1 and angular velocity -200, a clockwise
        // turn toward it.
        float rotateAmount = Vector3.Cross(direction, transform.up).z;
        rb.angularVelocity = -rotateAmount * rotateSpeed;
        rb.velocity = transform.up * speed;
        time += Time.deltaTime;
        if(time >= 3.0f)
        {
            time = 0;
            GameObject boomEffect = Instantiate(explosionEffect, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(boomEffect.gameObject, 3.0f);
        }
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            GameObject boomEffect = Instantiate(explosionEffect, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(boomEffect.gameObject, 3.0f);
            player.GetDmg(20);
            player.attack = true;
        }
        if (collider.tag == "Wall")
        {
            // Reversing the spin turns the rocket away from a wall it touches.
            rb.angularVelocity = -rb.angularVelocity;
        }
    }
}
