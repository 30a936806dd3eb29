/*
 * Lowers the health of the EnemyElf on the same object when a player bullet or sword enters its
 * trigger. Bullets are destroyed and swords are not, and EnemyElf.Update handles the death once
 * health is at or below zero.
 */
using UnityEngine;

public class EnemyElfCollider : MonoBehaviour
{
    private EnemyElf enemyElf;
    // Start is called before the first frame update
    void Start()
    {
        enemyElf = GetComponent<EnemyElf>();
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
            enemyElf.stat.enemyHealth -= other.GetComponent<Bullet>().Damage;
        }
        if (other.gameObject.CompareTag("Sword"))
        {
            enemyElf.stat.enemyHealth -= other.GetComponent<Sword>().dmg;
        }

    }
}
