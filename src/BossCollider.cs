/*
 * Subtracts damage from the Boss's health when a player bullet, which is also destroyed, or a
 * sword touches its trigger.
 */
using UnityEngine;

public class BossCollider : MonoBehaviour
{
    private Boss boss;

    void Start()
    {
        boss = GetComponent<Boss>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
            boss.stat.enemyHealth -= other.GetComponent<Bullet>().Damage;
        }
        if (other.gameObject.CompareTag("Sword"))
        {
            boss.stat.enemyHealth -= other.GetComponent<Sword>().dmg;
        }
    }
}
