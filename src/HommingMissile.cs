/*
 * Steers a missile toward the enemy closest to it at spawn. It explodes when it hits an enemy,
 * after 3 seconds of flight, or when its target is gone. While flying it keeps calling the
 * special-action timer UI, and each exit path clears that UI's playerIsUsingSpecialAction flag. If
 * no Enemy-tagged object exists at spawn, the first Update explodes it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class HommingMissile : MonoBehaviour
{
    public float speed = 5f;
    public float rotateSpeed = 200f;
    public Transform target;
    private Rigidbody2D rb;
    private float time;
    public GameObject explosionEffect;

    // Start is called before the first frame update
    void Start()
    {
        GameObject closestEnemy = FindClosestEnemy();
        if (closestEnemy != null)
        {
            target = closestEnemy.transform;
        }
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // The z of the cross product with the facing shows which side the target is on. Facing
            // up with the target straight to the right gives 1, so an angular velocity of -200
            // turns the missile clockwise toward it.
            Vector2 direction = (Vector2)target.position - rb.position;
            direction.Normalize();

            float rotateAmount = Vector3.Cross(direction, transform.up).z;

            rb.angularVelocity = -rotateAmount * rotateSpeed;
            // Speed stays constant and only the heading changes, since velocity always follows
            // transform.up.
            rb.velocity = transform.up * speed;
            GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(3f);
            time += Time.deltaTime;
        }
        // A destroyed target compares equal to null in Unity, so losing the target also ends the
        // flight.
        if (time >= 3 || target == null)
        {

            GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
            time = 0;
            GameObject explosion = Instantiate(explosionEffect, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(explosion.gameObject, 3f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Enemy")
        {
            GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
            GameObject explosion = Instantiate(explosionEffect, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(explosion.gameObject, 3f);
            // A hit takes 100 from the enemy's health, and the enemy's own scripts handle its
            // death.
            collider.GetComponent<EnemyStat>().enemyHealth -= 100f;

        }
        if (collider.tag == "Wall")
        {
            rb.angularVelocity = -rb.angularVelocity; //turns around from wall

        }
    }
    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        //loop through all objects with 'enemy' tag then find closest to the missile.
        foreach (GameObject gobj in gos)
        {
            Vector3 diff = gobj.transform.position - position;
            // Squared distances keep the same order as real ones, so no square root is needed; on
            // a tie the first one found stays.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = gobj;
                distance = curDistance;
            }
        }
        return closest;
    }
}
