/*
 * Plays the boss fight through the scene helpers after removing every other enemy and leader. A
 * rocket from the boss costs the player 20 health and leaves an explosion. Five player bullets
 * take 10 health each, and only the fifth calls four elves; hits six to nine call four more.
 * Zeroing the boss's health then checks the experience, the music, the pause and how elves change
 * the player's speed before and after they are removed.
 */
using UnityEngine;
using Xunit;

public class BossTests
{
    [Fact]
    public void BossRocketsHitHitsCallElvesThatSlowAndItsDeathEndsTheFight()
    {
        Player player = Scene.Dungeon();
        GameObject boss = GameObject.Find("Boss(Clone)");
        // Only the boss's rockets can lower health after this, and only its elves are left to be
        // counted.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy != boss)
            {
                Object.Destroy(enemy);
            }
        }
        foreach (GameObject leader in GameObject.FindGameObjectsWithTag("EnemyLeader"))
        {
            Object.Destroy(leader);
        }
        // Four units to the right is close enough that a rocket is expected within 120 steps.
        player.transform.position = boss.transform.position + new Vector3(4f, 0f, 0f);
        float health = player.health.MyCurrentValue;
        Assert.True(Scene.RunUntil(() => GameObject.Find("BossRocket(Clone)") != null, 120));
        Assert.Same(boss, GameObject.Find("BossRocket(Clone)").GetComponent<Bullet>().creator);
        Assert.True(Scene.RunUntil(() => player.health.MyCurrentValue < health, 300));
        // One rocket hit costs exactly 20 health.
        Assert.Equal(health - 20, player.health.MyCurrentValue);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        // The player is moved away and 200 steps run so that no rocket is left over; the enemy
        // health bar is still absent because the boss hasn't been hit.
        player.transform.position = Scene.Empty;
        Scene.Run(200);
        Assert.Null(GameObject.Find("BossRocket(Clone)"));
        Assert.Null(GameObject.Find("HealthBarEnemy"));
        EnemyStat stat = boss.GetComponent<EnemyStat>();
        // The boss starts at 1500 and each hit takes 10, so it has 1490 after the first hit and
        // 1450 after the fifth. Elves stay at 0 until the fifth hit, which brings four.
        for (int hit = 1; hit <= 5; hit++)
        {
            Scene.Bullet("PlayerBullet", boss.transform.position);
            Scene.Run(2);
            Assert.Equal(1500f - 10 * hit, stat.enemyHealth);
            Assert.Equal(hit < 5 ? 0 : 4, Object.FindObjectsOfType<EnemyElf>().Length);
        }
        // Hitting the boss shows its health bar and swaps the music track for battleThemeA.
        Assert.NotNull(GameObject.Find("HealthBarEnemy"));
        Assert.True(Scene.Sound("battleThemeA").isPlaying);
        Assert.False(Scene.Sound("music").isPlaying);

        EnemyElf[] first = Object.FindObjectsOfType<EnemyElf>();
        // Standing one unit from an elf drops the player's speed from 5 to 2.
        player.transform.position = first[0].transform.position + new Vector3(1f, 0f, 0f);
        Scene.Run(2);
        Assert.Equal(2f, player.speed);
        for (int hit = 6; hit <= 9; hit++)
        {
            Scene.Bullet("PlayerBullet", boss.transform.position);
            Scene.Run(2);
        }
        // The ninth hit leaves the boss at 1410, and a second wave of four has come by then, eight
        // elves in all.
        Assert.Equal(8, Object.FindObjectsOfType<EnemyElf>().Length);
        // The first wave is removed so that only the second is left for the checks after the
        // boss's death.
        foreach (EnemyElf elf in first)
        {
            Object.Destroy(elf.gameObject);
        }

        player.transform.position = Scene.Empty;
        // Zeroing the health field kills the boss within two steps: 50 experience, speed back to 5
        // and the normal music. Within five more steps the DeadBossCanvas appears and timeScale is
        // 0.
        stat.enemyHealth = 0;
        Scene.Run(2);
        Assert.True(boss == null);
        Assert.Equal(50, PlayerPrefs.GetInt("Exp"));
        Assert.Equal(5f, player.speed);
        Assert.True(Scene.Sound("music").isPlaying);
        Assert.True(Scene.RunUntil(() => GameObject.Find("DeadBossCanvas") != null, 5));
        Assert.Equal(0f, Time.timeScale);

        // Elves still slow the player to 2 while timeScale is 0; removing them restores 5.
        EnemyElf[] rest = Object.FindObjectsOfType<EnemyElf>();
        player.transform.position = rest[0].transform.position + new Vector3(1f, 0f, 0f);
        Scene.Run(2);
        Assert.Equal(2f, player.speed);
        foreach (EnemyElf elf in rest)
        {
            Object.Destroy(elf.gameObject);
        }
        Scene.Run(2);
        Assert.Equal(5f, player.speed);
    }
}
