/*
 * Spawns a boss-room minion on a random free grid cell, marks that cell locked and places a copy
 * of the circle object under it. Each frame it raises slow while the player is within 3 units.
 * When its health reaches zero, it writes back the player speed the boss stored, grants 5
 * experience and removes both itself and the circle copy. Damage arrives through EnemyElfCollider.
 */
using System.Collections.Generic;
using UnityEngine;


public class EnemyElf : MonoBehaviour
{
    public bool slow;
    private Vector3 bossRoomGrid;
    public float playerSpeed;
    private Player player;
    private Boss boss;
    public EnemyStat stat;
    public System.Random ran = new System.Random();
    public float timer;
    public float timerFloat = 0.5f;
    private Vector2 direction;
    public Vector2 Direction
    {
        get
        {
            return direction;
        }
        set
        {
            direction = value;
        }
    }
    float playerDistance;

    private Vector3 pos;
    public GameObject circle;
    private GameObject clone;
    private LockedArea lockedObjectsArea;


    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody2D>().mass = 100;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        player = FindObjectOfType<Player>();
        boss = FindObjectOfType<Boss>();
        stat = GetComponent<EnemyStat>();
        // Overrides any inspector health, so each elf starts at 20.
        stat.enemyHealth = 20;
        GetComponent<Rigidbody2D>().freezeRotation = true;
        lockedObjectsArea = GameObject.Find("GameManager").GetComponent<BoardCreator>().lockedObjectsArea;
        pos = RandomPosition(GameObject.Find("GameManager").GetComponent<BoardCreator>().bossRoomSize);
 
        // The do loop draws at least once and repeats until a cell outside the locked area comes
        // up, so the boss room needs at least one unlocked cell. The casts truncate, so 3.7
        // becomes 3.
        do
        {
           
            pos = RandomPosition(GameObject.Find("GameManager").GetComponent<BoardCreator>().bossRoomSize);
        } while (lockedObjectsArea.checkIfAreaContainsSinglePlace((int)pos.x, (int)pos.y));
        transform.position = pos;
        // Locking the chosen cell keeps later elves from drawing the same one.
        lockedObjectsArea.addSinglePlaceToArea((int)pos.x, (int)pos.y);
        // The speed the boss saved before the fight is what gets written back to the player on death.
        playerSpeed = boss.playerSpeed;
        circle.transform.position = transform.position;
        clone = Instantiate(circle, transform.position, transform.rotation);
    }
    private void Update()
    {
        playerDistance = Vector2.Distance(player.transform.position, transform.position);
        // For example, 2.9 units away sets slow, while exactly 3 clears it.
        if (playerDistance < 3f)
        {
            slow = true;
        }
        else
        {
            slow = false;
        }

        if (stat.enemyHealth <= 0)
        {
            player.speed = playerSpeed;
            player.lvl.AddExp(5);
            DestroyObject(clone);
            DestroyObject(gameObject);
        }
    }
    private Vector3 RandomPosition(List<Vector3> gridPositions)
    {
        // The integer Random.Range excludes max, so any entry can be picked.
        int randomIndex = Random.Range(0, gridPositions.Count);
        // An empty list makes this index throw, since Range(0, 0) yields 0.
        Vector3 randomPosition = gridPositions[randomIndex];
        return randomPosition;
    }
}
