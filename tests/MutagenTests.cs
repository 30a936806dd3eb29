/*
 * Checks the mutagens: touching one applies its stat changes and shows its text, at most two can
 * be held, and the order of two picks one of six special actions. Touch moves a mutagen onto the
 * player and runs two steps, and UseSpecialAction builds on it to bind an action and press Space.
 * Further tests time a Barrier and its cooldown, check that Enemy slow undoes only its own
 * slowing, and check that Invisible blocks enemy bullets for four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MutagenTests
{
    private static void Touch(Player player, string mutagen)
    {
        // GameObject.Find needs the mutagen to still be in the scene; a name that is not found
        // gives null here.
        GameObject.Find(mutagen).transform.position = player.transform.position;
        Scene.Run(2);
    }

    /// <summary>
    /// Binds the special action of two mutagens taken in that order and presses Space.
    /// </summary>
    private static Player UseSpecialAction(string first, string second)
    {
        Player player = Scene.Dungeon();
        Touch(player, first);
        Touch(player, second);
        Scene.Run(1, KeyCode.Space);
        return player;
    }

    [Fact]
    public void AtMostTwoMutagensChangeStatsShowTheirTextAndColourTheSlots()
    {
        Player player = Scene.Dungeon();
        MutagenManager manager = player.gameManager.mutagenScript;
        Text text = Scene.Named("MutagenText").GetComponent<Text>();
        float speed = player.speed;
        float maxHealth = player.health.MyMaxValue;
        // The values are totals after each pickup: blue gives max health +50 and DMGBuffDebuff −2;
        // adding red gives speed +2, max health +20 and DMGBuffDebuff 5.
        Touch(player, "MutagenB");
        Assert.Equal(1, manager.numberOfMutagens);
        Assert.Equal(maxHealth + 50, player.health.MyMaxValue);
        Assert.Equal(-2, player.DMGBuffDebuff);
        Assert.StartsWith("BLUE MUTAGEN", text.text);

        Touch(player, "MutagenR");
        Assert.Equal(speed + 2, player.speed);
        Assert.Equal(maxHealth + 20, player.health.MyMaxValue);
        Assert.Equal(5, player.DMGBuffDebuff);
        Assert.StartsWith("Red MUTAGEN", text.text);
        // After 120 steps the text shows the BR sequence, and the slots take blue and red in
        // pickup order.
        Scene.Run(120);
        Assert.StartsWith("BR sequence", text.text);
        Assert.Equal(Color.blue, Scene.Get<Image>("MutagenSlot1").color);
        Assert.Equal(Color.red, Scene.Get<Image>("MutagenSlot2").color);

        // A third mutagen is refused: it stays in the scene, the count stays 2 and the text says
        // so.
        Touch(player, "MutagenG");
        Assert.Equal(2, manager.numberOfMutagens);
        Assert.NotNull(GameObject.Find("MutagenG"));
        Assert.Equal("You cannot collect more\nmutagens for now", text.text);
    }

    /// <summary>
    /// Each row gives the first, the second, the skill name and the icon index. Order matters: blue
    /// then green is Invisible, while green then blue is Barrier with sprite skill3.
    /// </summary>
    [Theory]
    [InlineData("MutagenB", "MutagenG", "Invisible", 0)]
    [InlineData("MutagenB", "MutagenR", "Rocket shot", 1)]
    [InlineData("MutagenG", "MutagenR", "Enemy slow", 2)]
    [InlineData("MutagenG", "MutagenB", "Barrier", 3)]
    [InlineData("MutagenR", "MutagenB", "Spin", 4)]
    [InlineData("MutagenR", "MutagenG", "Push", 5)]
    public void TheOrderOfTwoMutagensBindsTheSpecialAction(string first, string second, string skill, int icon)
    {
        Player player = Scene.Dungeon();
        Touch(player, first);
        Touch(player, second);
        Assert.Equal(skill, Scene.Get<SpecialActionTimeUI>("SpecialActionTimer").skillName.text);
        Image image = Scene.Get<Image>("SpecialAction");
        Assert.Equal("skill" + icon, image.sprite.name);
        Assert.True(image.enabled);
        Assert.NotNull(player.SpecialAction);
    }

    [Fact]
    public void SpaceRunsTheSpecialActionForFourSecondsThenWaitsOutTheCooldown()
    {
        // Green then blue binds Barrier, which sets isReflecting and spawns Barrier(Clone).
        Player player = UseSpecialAction("MutagenG", "MutagenB");
        Assert.True(player.isReflecting);
        Assert.NotNull(GameObject.Find("Barrier(Clone)"));
        SpecialActionTimeUI timer = Scene.Get<SpecialActionTimeUI>("SpecialActionTimer");
        Assert.True(timer.playerIsUsingSpecialAction);
        // 60 steps leave the use timer's fill between 0.7 and 0.8, three of four seconds if a step
        // is one 1/60 s frame, and the cooldown's currentFill near 9.
        Scene.Run(60);
        Assert.InRange(timer.GetComponent<Image>().fillAmount, 0.7f, 0.8f);
        Assert.InRange(Scene.Get<SPecialActionCDUI>("SpecialActionCD").currentFill, 8.9f, 9.1f);

        // By 243 steps the action is over: reflection is off, the barrier is gone and the timer is
        // hidden. Space pressed during the cooldown does nothing.
        Scene.Run(182);
        Assert.False(player.isReflecting);
        Assert.Null(GameObject.Find("Barrier(Clone)"));
        Assert.False(timer.playerIsUsingSpecialAction);
        Assert.False(timer.GetComponent<Image>().enabled);

        Scene.Run(1, KeyCode.Space);
        Assert.False(player.isReflecting);
    }

    [Fact]
    public void EnemySlowRestoresOnlyTheEnemiesItSlowed()
    {
        Player player = Scene.Dungeon();
        Touch(player, "MutagenG");
        Touch(player, "MutagenR");
        // Green then red is Enemy slow: the zombie present when it is used drops to a quarter of
        // its speed. The zombie spawned afterwards must keep its own speed when the slow ends, so
        // the restore may only touch the zombie that was slowed.
        EnemyStat slowed = Scene.Spawn("Zombie", Scene.Empty + new Vector3(10f, 0f, 0f)).GetComponent<EnemyStat>();
        float speed = slowed.enemyMoveSpeed;
        Scene.Run(1, KeyCode.Space);
        Assert.Equal(speed / 4, slowed.enemyMoveSpeed);
        EnemyStat newcomer = Scene.Spawn("Zombie", Scene.Empty - new Vector3(10f, 0f, 0f)).GetComponent<EnemyStat>();
        Scene.Run(250);
        Assert.Equal(speed, slowed.enemyMoveSpeed);
        Assert.Equal(speed, newcomer.enemyMoveSpeed);
    }

    [Fact]
    public void InvisibleKeepsEnemyBulletsOffForFourSeconds()
    {
        // Blue then green is Invisible: an enemy bullet on the player does no harm during the
        // action, and after 240 more steps a bullet costs the usual 5.
        Player player = UseSpecialAction("MutagenB", "MutagenG");
        float health = player.health.MyCurrentValue;
        Scene.Bullet("EnemyBullet", player.transform.position);
        Scene.Run(2);
        Assert.Equal(health, player.health.MyCurrentValue);

        Scene.Run(240);
        Scene.Bullet("EnemyBullet", player.transform.position);
        Scene.Run(2);
        Assert.Equal(health - 5, player.health.MyCurrentValue);
    }
}
