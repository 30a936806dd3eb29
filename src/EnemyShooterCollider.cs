/*
 * Applies player bullet and sword hits to the EnemyShooter on the same object by lowering its
 * EnemyStat health; bullets are destroyed and swords are not. It runs alongside EnemyShooter's own
 * trigger handler, which only starts the hurt flash.
 */
using UnityEngine;

public class EnemyShooterCollider : MonoBehaviour
{
    public EnemyShooter enemyShooter;
    // Start is called before the first frame update
    void Start()
    {
        enemyShooter = GetComponent<EnemyShooter>();
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
            enemyShooter.stat.enemyHealth -= other.GetComponent<Bullet>().Damage;
        }

        if (other.gameObject.CompareTag("Sword"))
        {
            enemyShooter.stat.enemyHealth -= other.GetComponent<Sword>().dmg;
        }
    }
}
