/*
 * Spawns single enemies next to the player in the dungeon and checks how they fight. A zombie
 * closes in and bites, takes hits from a bullet and a sword, and dies for 10 experience. A dying
 * zombie leader enrages zombies within 20 units. A cowboy shoots for 5 unless the player reflects,
 * and its leader arms it with a pink bullet. A bomber explodes for 20, or gives experience when it
 * is killed first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void ZombieWalksUpBitesTakesHitsAndDiesForExperience()
    {
        Player player = Scene.Dungeon();
        GameObject zombie = Scene.Spawn("Zombie", player.transform.position + new Vector3(3f, 0f, 0f));
        EnemyStat stat = zombie.GetComponent<EnemyStat>();
        float health = player.health.MyCurrentValue;
        Scene.Run(120);
        // After 120 steps the zombie has stopped 0.7 to 0.85 units away, and the health lost is a
        // multiple of 6, that is, a whole number of bites.
        Assert.InRange(Vector3.Distance(zombie.transform.position, player.transform.position), 0.7f, 0.85f);
        Assert.True(player.health.MyCurrentValue < health);
        Assert.Equal(0, (health - player.health.MyCurrentValue) % 6);

        // A bullet spawned on the zombie is used up on the hit, leaves it at 20 health and sets
        // getDMG; the sword then brings it to 0.
        Bullet bullet = Scene.Bullet("PlayerBullet", zombie.transform.position);
        Scene.Run(2);
        Assert.True(bullet == null);
        Assert.Equal(20f, stat.enemyHealth);
        Assert.True(zombie.GetComponent<Enemy>().getDMG);
        Scene.Spawn("Sword", zombie.transform.position);
        Scene.Run(2);
        Assert.Equal(0f, stat.enemyHealth);
        // Destruction and the 10 experience come one step after health reads 0.
        Scene.Run(1);
        Assert.True(zombie == null);
        Assert.Equal(10, PlayerPrefs.GetInt("Exp"));
    }

    [Fact]
    public void DyingLeaderEnragesZombiesWithinTwentyUnits()
    {
        Player player = Scene.Dungeon();
        // The zombie 10 units from the leader lies inside the 20-unit radius and the one at 25
        // outside, so only the first turns enraged, moving at 4.
        Vector3 away = player.transform.position + new Vector3(0f, 30f, 0f);
        GameObject leader = Scene.Spawn("ZombieLeader", away);
        GameObject near = Scene.Spawn("Zombie", away + new Vector3(10f, 0f, 0f));
        GameObject far = Scene.Spawn("Zombie", away + new Vector3(25f, 0f, 0f));
        Scene.Run(1);
        leader.GetComponent<EnemyStat>().enemyHealth = 0;
        Scene.Run(1);
        Assert.True(near.GetComponent<Enemy>().rage);
        Assert.Equal(4f, near.GetComponent<EnemyStat>().enemyMoveSpeed);
        Assert.False(far.GetComponent<Enemy>().rage);
    }

    [Fact]
    public void ShooterHitsThePlayerUnlessReflectedAndItsLeaderArmsItsNeighbours()
    {
        Player player = Scene.Dungeon();
        GameObject shooter = Scene.Spawn("Cowboy", player.transform.position + new Vector3(4f, 0f, 0f));
        float health = player.health.MyCurrentValue;
        // RunUntil waits up to 300 steps for the first hit, which costs exactly 5.
        Assert.True(Scene.RunUntil(() => player.health.MyCurrentValue < health, 300));
        Assert.Equal(health - 5, player.health.MyCurrentValue);

        health = player.health.MyCurrentValue;
        EnemyStat stat = shooter.GetComponent<EnemyStat>();
        float shooterHealth = stat.enemyHealth;
        // With isReflecting set, the next shot leaves the player's health as it was and takes 10
        // from the shooter instead.
        player.isReflecting = true;
        Assert.True(Scene.RunUntil(() => stat.enemyHealth < shooterHealth, 300));
        Assert.Equal(shooterHealth - 10, stat.enemyHealth);
        Assert.Equal(health, player.health.MyCurrentValue);

        // Within two steps, a cowboy leader two units away gives the shooter PinkBullet and a
        // fireDelay of 0.5.
        GameObject leader = Scene.Spawn("CowboyLeader", shooter.transform.position + new Vector3(0f, 2f, 0f));
        Scene.Run(2);
        EnemyShooter script = shooter.GetComponent<EnemyShooter>();
        Assert.Equal("PinkBullet", script.bullet.name);
        Assert.Equal(0.5f, script.fireDelay);

        // Killing the shooter leaves Exp at 30.
        stat.enemyHealth = 0;
        Scene.Run(2);
        Assert.True(shooter == null);
        Assert.Equal(30, PlayerPrefs.GetInt("Exp"));
    }

    [Fact]
    public void BomberClosesInAndExplodesOrDiesForExperienceWhenKilledFirst()
    {
        Player player = Scene.Dungeon();
        float health = player.health.MyCurrentValue;
        // A bomber three units away is gone within 60 steps, having cost 20 health and left an
        // Explosion.
        GameObject bomber = Scene.Spawn("Bomber", player.transform.position + new Vector3(3f, 0f, 0f));
        Scene.Run(60);
        Assert.True(bomber == null);
        Assert.Equal(health - 20, player.health.MyCurrentValue);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        // The second bomber's health is zeroed one step after it spawns; it is destroyed and Exp
        // reads 15.
        bomber = Scene.Spawn("Bomber", player.transform.position + new Vector3(3f, 0f, 0f));
        Scene.Run(1);
        bomber.GetComponent<EnemyStat>().enemyHealth = 0;
        Scene.Run(1);
        Assert.True(bomber == null);
        Assert.Equal(15, PlayerPrefs.GetInt("Exp"));
    }
}
