/*
 * Moves a projectile along Direction at a fixed speed and removes it once it is more than 6 units
 * from its creator. Damage is combined with extendedDMG once at Start, so Damage should be read
 * only after Start has run.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private int damage;
    [SerializeField]
    private int speed;
    [SerializeField]
    private float fireRate;

    public int extendedDMG;
    
    public GameObject creator;

    private Vector2 direction;
    private Rigidbody2D bulletRigidBody;

    /// <summary>
    /// creator must be set right after Instantiate, as Boss.Fire does, since this reads it every
    /// frame.
    /// </summary>
    private void Update()
    {
        // destroy bullet once it is more than 6 units away from its creator
        if (Vector3.Distance(this.creator.transform.position, this.transform.position) > 6f)
        {
            Destroy(gameObject);
        }
    }

    public float FireRate { get => fireRate; set => fireRate = value; }
    public Vector2 Direction { get => direction; set => direction = value; }
    public int Damage { get => damage; set => damage = value; }

    void Start()
    {
        bulletRigidBody = GetComponent<Rigidbody2D>();
        TotalDMG();
    }

    void FixedUpdate()
    {
        Move();
    }

    public void Move()
    {
        bulletRigidBody.velocity = direction.normalized * speed;
    }

    private void TotalDMG()
    {
        // A total of zero or below becomes 1: damage 10 with extendedDMG -15 gives 1, and with 5
        // gives 15.
        if(damage + extendedDMG <= 0)
        {
            damage = 1;
        }
        else
        {
            damage += extendedDMG;
        }
    }
}
