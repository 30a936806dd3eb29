using UnityEngine;

public class WallCollider : MonoBehaviour {

    /// <summary>
    /// WallCollider Class:
    /// Destroys enemy bullets and player bullets (Pong on boss level) when they go out of bounds
    /// </summary>

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the two bullet tags are destroyed; any other object that enters passes through
        // untouched.
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("EnemyBullet"))
        {
            Destroy(other.gameObject);
        }





    }




}
