/*
 * Applies player bullet hits to an EnemyBomber on the same object: the bullet is destroyed and its
 * Damage is subtracted from the bomber's health, and EnemyBomber handles the death.
 */
using UnityEngine;

public class EnemyBomberCollider : MonoBehaviour
{
    public EnemyBomber enemy;

    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<EnemyBomber>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
            enemy.stat.enemyHealth -= other.GetComponent<Bullet>().Damage;
        }
    }
}
