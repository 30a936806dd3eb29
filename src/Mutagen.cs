/*
 * Holds one mutagen's name and its speed, health and damage changes, set in the inspector and read
 * through properties. Inventory.AddMutagens picks a prefab by comparing MutagenName against fixed
 * names.
 */
using UnityEngine;

public class Mutagen : MonoBehaviour
{
    Sprite sprite;
    [SerializeField] string nameOfMutagen;
    [SerializeField] int speed;
    [SerializeField] int health;
    [SerializeField] int damage;
    public Sprite MutagenSprite
    {
        get
        {
            return sprite;
        }
        private set
        {
            sprite = value;

        }
    }
    public string MutagenName
    {
        get
        {
            return nameOfMutagen;
        }
        private set
        {
            nameOfMutagen = value;
        }
    }

    public int ChangeOfSpeed
    {
        get
        {
            return speed;
        }
        private set
        {
            speed = value;
        }
    }
    public int ChangeOfHealth
    {
        get
        {
            return health;
        }
        private set
        {
            health = value;
        }
    }
    public int ChangeOfDmg
    {
        get
        {
            return damage;
        }
        // This is the only public setter, so other code can change damage at runtime.
        set
        {
            damage = value;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Needs a SpriteRenderer on the same object; until Start runs, MutagenSprite returns null.
        sprite = GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    void Update()
    {

    }


}
