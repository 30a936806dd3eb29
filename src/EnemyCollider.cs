/*
 * Subtracts damage from the health of the Enemy on the same object when a player bullet or sword
 * enters its trigger. Bullets are destroyed on hit; the sword is not, so it deals its dmg once per
 * trigger entry.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    public Enemy enemy;

    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<Enemy>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
            enemy.stat.enemyHealth -= other.GetComponent<Bullet>().Damage;
        }

        if (other.gameObject.CompareTag("Sword"))
        {
                enemy.stat.enemyHealth -= other.GetComponent<Sword>().dmg;
        }        
    }
}
