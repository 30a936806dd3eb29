/*
 * Checks the heads-up display. A kill that fills the experience bar raises the level, saves it in
 * PlayerPrefs and shows it again after MainScene reloads. Health text, bar fill and face follow
 * damage, and K shows the speciality bars. A move key is stored from the key event that is current
 * when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    [Fact]
    public void ExperienceFromAKillRaisesTheLevelWhichIsSavedAndReadBack()
    {
        Player player = Scene.Dungeon();
        // Starting at 95 Exp, one zombie kill gives level 2, MaxExp 200 and Exp 0. SpecialPoints
        // reads 2 while the text shows +1, and the level-up image is gone after 190 more steps.
        PlayerPrefs.SetInt("Exp", 95);
        GameObject zombie = Scene.Spawn("Zombie", player.transform.position + new Vector3(0f, 20f, 0f));
        Scene.Run(1);
        zombie.GetComponent<EnemyStat>().enemyHealth = 0;
        Scene.Run(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(200, PlayerPrefs.GetInt("MaxExp"));
        Assert.Equal(2, PlayerPrefs.GetInt("SpecialPoints"));
        Assert.Equal(0, PlayerPrefs.GetInt("Exp"));
        Assert.Equal("Level UP\nCurrent level: 2\nSpecial points: +1", Scene.Get<Text>("LevelUpText").text);
        Assert.True(Scene.Sound("Rise01").isPlaying);
        Scene.Run(190);
        Assert.Null(GameObject.Find("LevelUpImage"));

        // Reloading the scene shows that the HUD texts are read back from the saved values.
        Program.Execute("load MainScene");
        Scene.Run(2);
        Assert.Equal("2", Scene.Get<Text>("LevelText").text);
        Assert.Equal("0/200", Scene.Get<Text>("ExpText").text);
    }

    [Fact]
    public void HealthTextFillAndFaceFollowHealthAndKShowsTheSpecialityBars()
    {
        Player player = Scene.Dungeon();
        Image face = Scene.Get<Image>("Face");
        Scene.Run(1);
        Assert.Equal("face1", face.sprite.name);
        // 140 damage leaves 10 of 150, so the fill is 10/150 ≈ 0.0667, inside 0.066 to 0.07, and
        // the face becomes face4.
        player.GetDmg(140);
        Scene.Run(120);
        Assert.Equal("10/150", Scene.Get<Text>("HealthText").text);
        Assert.InRange(Scene.Get<Image>("HealthBar").fillAmount, 0.066f, 0.07f);
        Assert.Equal("face4", face.sprite.name);
        // Healing past the maximum is capped at 150, and the text updates without a step being
        // run.
        player.health.MyCurrentValue += 1000;
        Assert.Equal("150/150", Scene.Get<Text>("HealthText").text);

        // With specStats0 at 2 and specMaxStats0 at 4, the K key opens SpecialityCanvas, and
        // SpecBar0, Speciality0 and Speciality1 take the asserted colours.
        PlayerPrefs.SetInt("specStats0", 2);
        PlayerPrefs.SetInt("specMaxStats0", 4);
        Scene.Run(1, KeyCode.K);
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("SpecialityCanvas"));
        Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.5f), Scene.Get<Image>("SpecBar0").color);
        Assert.Equal(Color.white, Scene.Get<Image>("Speciality0").color);
        Assert.Equal(Color.clear, Scene.Get<Image>("Speciality1").color);
    }

    [Fact]
    public void StoredMoveKeyComesFromTheCurrentKeyEvent()
    {
        Player player = Scene.Dungeon();
        Scene.Run(1, KeyCode.I);
        Scene.Run(1, KeyCode.Mouse0);
        Program.Execute("click MutagensMenu ChangeWalkUpKey");
        Assert.Equal("I", PlayerPrefs.GetString("moveUp"));
        float y = player.transform.position.y;
        Scene.Run(30, KeyCode.I);
        Assert.True(player.transform.position.y > y + 2f);
    }
}
