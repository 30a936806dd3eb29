/*
 * Keeps up to five collected mutagens in pickup order, shows their stats on a UI panel and applies
 * their stat changes to the player. AddMutagens stores a mutagen and appends its letter to combo.
 * MadeChange raises isChanged, and the next Update runs ManageMutagens once: it applies stats and,
 * when exactly two are held, binds a special-action delegate on the player chosen by the order of
 * the first two colours. Each timed special action starts a coroutine that reverts its effect
 * after four seconds and then clears the timer UI's playerIsUsingSpecialAction flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MutagenManager : MonoBehaviour
{
    /// <summary>
    /// Receives every stat change and the chosen special-action delegate.
    /// </summary>
    [SerializeField]
    private Player player;
    /// <summary>
    /// Filled in pickup order, so index 0 is the first mutagen collected; Start replaces it with an
    /// empty array of five, discarding anything stored earlier.
    /// </summary>
    public Mutagen[] mutagens;
    [SerializeField]
    public int numberOfMutagens;
    public GameObject rocket;
    private Text mutagenCollectText;
    private GameObject mutagenCollectImage;
    /// <summary>
    /// Seconds the panel stays visible after each Invoke of HideMutagenCollectImage.
    /// </summary>
    private float mutagenCollectDelay = 5f;
    /// <summary>
    /// One letter per recognised pickup; Blue then Red gives "BR". It starts null, and appending to
    /// null yields just the letter.
    /// </summary>
    private string combo;

    /// <summary>
    /// Set to true by ChangeMutagens; nothing in this class resets it.
    /// </summary>
    public bool mutagenChanges;

    /// <summary>
    /// The sword spawned by Spin, destroyed by DisableSpinAfterTime.
    /// </summary>
    private GameObject clone;

    /// <summary>
    /// The barrier spawned by SpecialShield, destroyed by DisableSpecialShieldAfterTime.
    /// </summary>
    private GameObject barrier;

    // The enemies and leaders that EnemySlow slowed, the only ones its restore speeds up again.
    private GameObject[] slowedEnemies;
    private GameObject[] slowedLeaders;

    [SerializeField]
    private bool isChanged;

    public int NumberofActiveMutagens
    {
        get
        {
            return numberOfMutagens;
        }
        private set
        {
            value = numberOfMutagens;
        }
    }

    /// <summary>
    /// Only shows the refusal message; it neither checks nor changes the count.
    /// </summary>
    public void tooManyMutagens()
    {
        mutagenCollectText.text = "You cannot collect more\nmutagens for now";
        mutagenCollectImage.SetActive(true);
        // Invoke looks the method up by its name string, so renaming HideMutagenCollectImage
        // leaves the panel visible with no compile error.
        Invoke("HideMutagenCollectImage", mutagenCollectDelay);

    }

    /// <summary>
    /// Stores the mutagen only while fewer than five are held, so a sixth is dropped without
    /// notice. Stats are not applied here; they wait for MadeChange and the following Update.
    /// </summary>
    public void AddMutagens(Mutagen mutagen)
    {
        if (numberOfMutagens < 5)
        {
            mutagens[numberOfMutagens] = mutagen;
            numberOfMutagens++;
            // Matches on the GameObject name, while ManageMutagens matches on MutagenName. A
            // mutagen with another name still takes a slot but changes neither the text nor combo.
            if (mutagen.name == "MutagenB")
            {
                mutagenCollectText.text =
                    "BLUE MUTAGEN" + '\n' +
                    "Health: +" + mutagen.ChangeOfHealth + '\n' +
                    "Damage: " + mutagen.ChangeOfDmg;
                combo += "B";
            }
            if (mutagen.name == "MutagenG")
            {
                mutagenCollectText.text =
                    "GREEN MUTAGEN" + '\n' +
                    "Health: " + mutagen.ChangeOfHealth + '\n' +
                    "Speed: +" + mutagen.ChangeOfSpeed + '\n' +
                    "Damage: +" + mutagen.ChangeOfDmg;
                combo += "G";
            }
            if (mutagen.name == "MutagenR")
            {
                mutagenCollectText.text =
                    "Red MUTAGEN" + '\n' +
                    "Health: " + mutagen.ChangeOfHealth + '\n' +
                    "Speed: +" + mutagen.ChangeOfSpeed + '\n' +
                    "Damage: +" + mutagen.ChangeOfDmg;
                combo += "R";
            }
            // At exactly two pickups the stat text is replaced by the combo prompt two seconds
            // later, inside the five-second window Update shows the panel for.
            if (numberOfMutagens == 2)
            {
                Invoke("SetMutagenComboText", 2f);
            }
        }
    }
    public Mutagen GetMutagen(int index)
    {
        return mutagens[index];
    }
    public void MadeChange()
    {
        isChanged = true;
    }
    public bool IsChanged { get { return isChanged; } }
    /// <summary>
    /// GameObject.Find only finds active objects, so both are located first and the image is hidden
    /// afterwards.
    /// </summary>
    void Start()
    {
        mutagens = new Mutagen[5];
        mutagenCollectImage = GameObject.Find("MutagenImage");
        mutagenCollectText = GameObject.Find("MutagenText").GetComponent<Text>();
        mutagenCollectImage.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Stats are applied before the panel is shown, so the text set by AddMutagens is what
        // appears.
        if (isChanged)
        {
            ManageMutagens();
            isChanged = false;
            mutagenCollectImage.SetActive(true);
            Invoke("HideMutagenCollectImage", mutagenCollectDelay);
        }
    }

    private void SetMutagenComboText()
    {
        // With combo "GB" the result reads "GB sequence", a new line, "of mutagens collected.",
        // then the SPACE prompt on two more lines.
        mutagenCollectText.text = null;
        mutagenCollectText.text += combo + " sequence " +
            "\nof mutagens collected." +
            "\nPress SPACE to\n call special action!";
    }
    private void HideMutagenCollectImage()
    {
        mutagenCollectImage.SetActive(false);
    }

    /// <summary>
    /// Only counts 1 to 3 do anything. One mutagen applies its own stats. Two apply the second's
    /// stats and pick a special action. Three apply the third's stats only when all three colours
    /// differ. Four and five fall through with no effect.
    /// </summary>
    private void ManageMutagens()
    {
       switch (numberOfMutagens)
        {
            case 1:
                ActivateMutagen(mutagens[0]);
                break;

            case 2:
                // Set before the colour checks, so it stays true even when two same-coloured
                // mutagens match no branch.
                GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().playerHasSpecialAction = true;

                // Ordered pairs map to actions and sprites: Blue-Green Invisible 0, Green-Blue
                // Barrier 3, Green-Red Enemy slow 2, Blue-Red Rocket shot 1, Red-Green Push 5,
                // Red-Blue Spin 4. A repeated colour matches nothing, so the second mutagen's
                // stats are not applied.
                if (mutagens[0].MutagenName == "Blue Mutagen" 
                    && (mutagens[1].MutagenName == "Green Mutagen"))
                {
                    
                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(Invisible);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Invisible";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(0);
                }
               else if (mutagens[0].MutagenName == "Green Mutagen" 
                    && (mutagens[1].MutagenName == "Blue Mutagen"))
                {

                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(SpecialShield);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Barrier";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(3);
                }

               else if (mutagens[0].MutagenName == "Green Mutagen"
                    && (mutagens[1].MutagenName == "Red Mutagen"))
                {

                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(EnemySlow);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Enemy slow";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(2);
                }
               else if (mutagens[0].MutagenName == "Blue Mutagen"
                    && (mutagens[1].MutagenName == "Red Mutagen"))
                {

                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(RocketShot);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Rocket shot";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(1);
                }

               else if (mutagens[0].MutagenName == "Red Mutagen" 
                    && (mutagens[1].MutagenName == "Green Mutagen"))
                {

                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(PushEnemy);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Push";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(5);
                }
               else if (mutagens[0].MutagenName == "Red Mutagen" 
                    && (mutagens[1].MutagenName == "Blue Mutagen"))
                {

                    ActivateMutagen(mutagens[1]);
                    player.SpecialAction = new Player.SpecialDelegate(Spin);
                    GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().skillName.text = "Spin";
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(4);
                }

                break;

            case 3:
                // The six branches are the six orderings of three distinct colours, and each
                // applies the third mutagen. Any repeated colour skips it.
                if (mutagens[0].MutagenName == "Blue Mutagen" 
                    && mutagens[1].MutagenName == "Green Mutagen"
                    && mutagens[2].MutagenName == "Red Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }
               else if (mutagens[0].MutagenName == "Blue Mutagen" 
                   && mutagens[1].MutagenName == "Red Mutagen"
                   && mutagens[2].MutagenName == "Green Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }

               else if (mutagens[0].MutagenName == "Green Mutagen" 
                   && mutagens[1].MutagenName == "Red Mutagen"
                   && mutagens[2].MutagenName == "Blue Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }
               else if (mutagens[0].MutagenName == "Green Mutagen" 
                   && mutagens[1].MutagenName == "Blue Mutagen"
                   && mutagens[2].MutagenName == "Red Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }

               else if (mutagens[0].MutagenName == "Red Mutagen" 
                   && mutagens[1].MutagenName == "Green Mutagen"
                   && mutagens[2].MutagenName == "Blue Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }
               else if (mutagens[0].MutagenName == "Red Mutagen" 
                   && mutagens[1].MutagenName == "Blue Mutagen"
                   && mutagens[2].MutagenName == "Green Mutagen")
                {
                    ActivateMutagen(mutagens[2]);
                }

                break;
        }
    }

    /// <summary>
    /// Rebinds the delegate and sprite with the same pair mapping as ManageMutagens, but applies no
    /// stats and leaves the skill name text alone; it only acts at a count of two.
    /// </summary>
    public void ChangeMutagens()
    {
        mutagenChanges = true;

        switch (numberOfMutagens)
        {
            case 2:
                GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().playerHasSpecialAction = true;

                if (mutagens[0].MutagenName == "Blue Mutagen"
                    && (mutagens[1].MutagenName == "Green Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(Invisible);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(0);
                }
                else if (mutagens[0].MutagenName == "Green Mutagen"
                     && (mutagens[1].MutagenName == "Blue Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(SpecialShield);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(3);
                }

                else if (mutagens[0].MutagenName == "Green Mutagen"
                     && (mutagens[1].MutagenName == "Red Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(EnemySlow);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(2);
                }
                else if (mutagens[0].MutagenName == "Blue Mutagen"
                     && (mutagens[1].MutagenName == "Red Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(RocketShot);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(1);
                }

                else if (mutagens[0].MutagenName == "Red Mutagen"
                     && (mutagens[1].MutagenName == "Green Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(PushEnemy);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(5);
                }
                else if (mutagens[0].MutagenName == "Red Mutagen"
                     && (mutagens[1].MutagenName == "Blue Mutagen"))
                {
                    player.SpecialAction = new Player.SpecialDelegate(Spin);
                    GameObject.FindGameObjectWithTag("SpecialActionUI").GetComponent<SpecialActionUI>().SetSprite(4);
                }
                break;
        }
    }

    /// <summary>
    /// Speed and health go through Player's methods, but DMGBuffDebuff is assigned outright, so the
    /// most recently activated mutagen's damage value replaces the previous one.
    /// </summary>
    void ActivateMutagen(Mutagen mutagen)
    {
        player.ChangeSpeed(mutagen.ChangeOfSpeed);
        player.ChangeHealth(mutagen.ChangeOfHealth);
        player.DMGBuffDebuff = mutagen.ChangeOfDmg;
    }
    /// <summary>
    /// Turns off collision between the player's collider and each collider tagged CollisionObject,
    /// Enemy or EnemyLeader that exists at this moment; objects spawned later still collide.
    /// </summary>
    void Invisible()
    {
        GameObject[] environmentObj = GameObject.FindGameObjectsWithTag("CollisionObject");
        GameObject[] sceneEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] sceneBossEnemies = GameObject.FindGameObjectsWithTag("EnemyLeader");
     
        foreach (GameObject obj in environmentObj)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>());

        }
        foreach (GameObject obj in sceneEnemies)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>());

        }
        foreach (GameObject obj in sceneBossEnemies)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>());

        }

        // The Immune tag lasts until the coroutine below sets it back to Player after four
        // seconds.
        player.tag = "Immune";
        StartCoroutine(DisableInvisibleAfterTime(4f));
    }
    IEnumerator DisableInvisibleAfterTime(float time)
    {
        // The timer UI fade is started with the same duration as the wait, so both end together.
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(time);
        yield return new WaitForSeconds(time);
        player.tag = "Player";
        // The tags are searched again, so objects destroyed during the wait are skipped, and
        // re-enabling collision for ones spawned during it has no effect.
        GameObject[] sceneEq = GameObject.FindGameObjectsWithTag("CollisionObject");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] enemiesBoss = GameObject.FindGameObjectsWithTag("EnemyLeader");

        foreach (GameObject obj in sceneEq)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>(), false);
        }

        foreach (GameObject obj in enemies)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>(), false);
        }
        foreach (GameObject obj in enemiesBoss)
        {
            Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), obj.GetComponent<Collider2D>(), false);
        }
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
    }
    /// <summary>
    /// Regular enemies drop to a quarter of their speed and leaders to half; for example 8 becomes
    /// 2 and is later multiplied by 4 back to 8. Enemies are recognised by their instantiated name
    /// with "(Clone)", so other names are left untouched here and in the restore.
    /// </summary>
    void EnemySlow()
    {
        // Kept in a field so the restore only speeds up exactly these objects.
        slowedEnemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject obj in slowedEnemies)
        {
            if (obj.name == "Cowboy(Clone)")
            {
                obj.GetComponent<EnemyShooter>().stat.enemyMoveSpeed *= 0.25f;
            }

           else if (obj.name == "Zombie(Clone)")
            {
                obj.GetComponent<Enemy>().stat.enemyMoveSpeed *= 0.25f;
            }
        }
        slowedLeaders = GameObject.FindGameObjectsWithTag("EnemyLeader");

        foreach (GameObject obj in slowedLeaders)
        {
            if (obj.name == "CowboyLeader(Clone)")
            {
                obj.GetComponent<EnemyShooter>().stat.enemyMoveSpeed *= 0.5f;
            }

            else if (obj.name == "ZombieLeader(Clone)")
            {
                obj.GetComponent<Enemy>().stat.enemyMoveSpeed *= 0.5f;
            }
        }
        StartCoroutine(DisableSlowFromEnemiesAfterTime(4f));
    }
    /// <summary>
    /// Restores the enemies that EnemySlow slowed and that are still present after the wait, using
    /// the inverse of the factors in EnemySlow; ones that came during the wait were never slowed.
    /// </summary>
    IEnumerator DisableSlowFromEnemiesAfterTime(float time)
    {
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(time);
        yield return new WaitForSeconds(time);
        foreach (GameObject obj in slowedEnemies)
        {
            // Enemies killed during the wait are gone.
            if (obj == null)
            {
                continue;
            }

            if (obj.name == "Cowboy(Clone)")
            {
                obj.GetComponent<EnemyShooter>().stat.enemyMoveSpeed *= 4;
            }

            else if (obj.name == "Zombie(Clone)")
            {
                obj.GetComponent<Enemy>().stat.enemyMoveSpeed *= 4;
            }

        }
        foreach (GameObject obj in slowedLeaders)
        {
            if (obj == null)
            {
                continue;
            }
            if (obj.name == "CowboyLeader(Clone)")
            {
                obj.GetComponent<EnemyShooter>().stat.enemyMoveSpeed *= 2;
            }

            else if (obj.name == "ZombieLeader(Clone)")
            {
                obj.GetComponent<Enemy>().stat.enemyMoveSpeed *= 2;
            }

        }
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
    }
    /// <summary>
    /// Affects only Enemy-tagged objects within 3 units, not leaders, and moves each in one step.
    /// The target lies ten offsets beyond the enemy, and Lerp covers deltaTime*5 of that. At 60 fps
    /// t is about 0.083: an enemy 2 units away moves about 1.67 units further and ends near 3.67.
    /// </summary>
    void PushEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        float distance;

        foreach (GameObject obj in enemies)
        {
            distance = Vector2.Distance(player.transform.position, obj.transform.position);

            if (distance < 3)
            {
                obj.transform.position = Vector3.Lerp
                    (obj.transform.position, obj.transform.position +
                    10f * (obj.transform.position - player.transform.position),
                    Time.deltaTime*5);
                // Multiplying by 1e-7 stops the enemy in practice. This goes through the EnemyStat
                // component rather than the stat field used by EnemySlow.
                obj.GetComponent<EnemyStat>().enemyMoveSpeed *= 0.0000001f;
            }

        }
        StartCoroutine(DisablePushAfterTime(4f));
    }
    IEnumerator DisablePushAfterTime(float time)
    {
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(time);
        yield return new WaitForSeconds(time);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject obj in enemies)
        {

            // A speed below 1 is taken as one frozen by PushEnemy and multiplied back; for example
            // 3 becomes 3e-7 and returns to 3 up to float rounding.
            if (obj.GetComponent<EnemyStat>().enemyMoveSpeed < 1f)
            {
                obj.GetComponent<EnemyStat>().enemyMoveSpeed *= 10000000;
            }

        }
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
    }
    /// <summary>
    /// Turns on reflection, spawns the barrier at the player's current position and marks the
    /// player Immune; all three are undone after four seconds.
    /// </summary>
    void SpecialShield()
    {
        player.isReflecting = true;
        barrier = Instantiate(player.barrier, player.transform.position, player.transform.rotation);
        player.tag = "Immune";
        StartCoroutine(DisableSpecialShieldAfterTime(4f));
    }
    IEnumerator DisableSpecialShieldAfterTime(float time)
    {
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(time);
        yield return new WaitForSeconds(time);
        // Only the barrier held in the field is destroyed, so it must still be the one spawned by
        // SpecialShield.
        Destroy(barrier.gameObject);
        player.tag = "Player";

        player.isReflecting = false;
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
    }
    /// <summary>
    /// Spawns the player's sword at the player and blocks shooting until the coroutine destroys the
    /// sword and allows shooting again.
    /// </summary>
    void Spin()
    {
        clone = Instantiate(player.sword, player.transform.position, player.transform.rotation);
        player.canShoot = false;
        StartCoroutine(DisableSpinAfterTime(4f));
    }
    IEnumerator DisableSpinAfterTime(float time)
    {
        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().FadingInTime(time);
        yield return new WaitForSeconds(time);
        Destroy(clone.gameObject);
        player.canShoot = true;

        GameObject.FindGameObjectWithTag("SpecialActionTimer").GetComponent<SpecialActionTimeUI>().playerIsUsingSpecialAction = false;
    }
    /// <summary>
    /// Spawns a rocket at the player with the player's rotation. There is no coroutine here, so
    /// unlike the other actions nothing in this method clears playerIsUsingSpecialAction.
    /// </summary>
    void RocketShot()
    {
        Instantiate(rocket, player.transform.position, player.transform.rotation);
    }
}
