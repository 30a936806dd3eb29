/*
 * Plain per-enemy numbers that the enemy scripts set and their collider scripts lower.
 */
using UnityEngine;

public class EnemyStat : MonoBehaviour
{
    public float enemyMoveSpeed;
    public float chaseDistance;
    public float enemyHealth;
}
