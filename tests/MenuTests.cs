/*
 * Drives the menus with key presses and with clicks sent through Program.Execute. Escape pauses
 * and Continue resumes. Death offers a paid return, and Back to start loads StartScene. Tab shows
 * the map, a handful of enemies left brings up AllEnemiesDeadCanvas, and Restart loads
 * Specialities. After the boss, dragging mutagens into slots and saving rebinds the special
 * action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EscapePausesDeathOffersAPaidReturnAndBackToStartEndsTheGame()
    {
        Player player = Scene.Dungeon();
        // While paused, timeScale is 0 and the player is tagged Immune; Continue restores 1 and
        // the Player tag.
        Scene.Run(1, KeyCode.Escape);
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("PauseCanvas"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Immune", player.tag);
        Program.Execute("click MutagensMenu ContinueButton");
        Scene.Run(1);
        Assert.Null(GameObject.Find("PauseCanvas"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Player", player.tag);

        // 1000 damage kills the player. With 0 coins the payment is refused with a message. With
        // 60 coins it goes through and 10 are saved, so the return costs 50; health is refilled
        // and the canvas closes.
        player.GetDmg(1000);
        Scene.Run(3);
        Assert.NotNull(GameObject.Find("DiedCanvas"));
        Assert.Equal("Enable coins: 0", Scene.Get<Text>("DiedCanvas/DiedImage/CText").text);
        Program.Execute("click MutagensMenu PayAndPlayButton");
        Assert.Equal("You don't have enough coins!", Scene.Get<Text>("DiedCanvas/DiedImage/DiedText").text);
        player.coinsNumber = 60;
        Program.Execute("click MutagensMenu PayAndPlayButton");
        Scene.Run(2);
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(player.health.MyMaxValue, player.health.MyCurrentValue);
        Assert.Null(GameObject.Find("DiedCanvas"));

        // A second death followed by Back to start destroys the player and loads StartScene.
        player.GetDmg(1000);
        Scene.Run(3);
        Program.Execute("click MutagensMenu BackToStart");
        Scene.Run(1);
        Assert.True(player == null);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TabShowsTheMapRestartLoadsSpecialitiesAndFewEnemiesShowTheirCanvas()
    {
        Scene.Dungeon();
        // Two steps with Tab show the map, and two steps without it hide it.
        Scene.Run(2, KeyCode.Tab);
        Assert.NotNull(GameObject.Find("MapCanvas"));
        Scene.Run(2);
        Assert.Null(GameObject.Find("MapCanvas"));
        Assert.Null(GameObject.Find("AllEnemiesDeadCanvas"));
        // All leaders are removed, and Enemy-tagged objects are destroyed from the end of the list
        // until five remain: with 30, indices 29 down to 5 go. With five or fewer the loop does
        // nothing.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("EnemyLeader"))
        {
            Object.Destroy(enemy);
        }
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length - 5; i++)
        {
            Object.Destroy(enemies[enemies.Length - 1 - i]);
        }
        Scene.Run(2);
        Assert.NotNull(GameObject.Find("AllEnemiesDeadCanvas"));
        Program.Execute("click MutagensMenu RestartButton");
        Scene.Run(1);
        Assert.Equal("Specialities", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AfterTheBossDraggingMutagensIntoTheSlotsAndSavingRebindsTheSpecialAction()
    {
        Player player = Scene.Dungeon();
        // Blue then red binds RocketShot before the boss is killed.
        GameObject.Find("MutagenB").transform.position = player.transform.position;
        Scene.Run(2);
        GameObject.Find("MutagenR").transform.position = player.transform.position;
        Scene.Run(2);
        Assert.Equal("RocketShot", player.SpecialAction.Method.Name);
        // The boss is killed through its health; ContinueAfterKillingBoss resumes, and C opens
        // MutagensMenuCanvas.
        GameObject.Find("Boss(Clone)").GetComponent<EnemyStat>().enemyHealth = 0;
        Scene.Run(3);
        Program.Execute("click MutagensMenu ContinueAfterKillingBoss");
        Scene.Run(1, KeyCode.C);
        Scene.Run(2);
        Assert.NotNull(GameObject.Find("MutagensMenuCanvas"));
        // Red goes to slot 0 and blue to slot 1, so the inventory reads red then blue. Saving then
        // binds Spin with icon skill4, the same as picking up red then blue in MutagenTests.
        Drag("MutagensMenuCanvas/ActualMutagens/Collected1/RedMutagen(Clone)", "MutagensMenuCanvas/Slots/Slot0");
        Drag("MutagensMenuCanvas/ActualMutagens/Collected0/BlueMutagen(Clone)", "MutagensMenuCanvas/Slots/Slot1");
        Assert.Equal(" - RedMutagen - BlueMutagen - ", Scene.Get<Text>("InventoryText").text);
        Program.Execute("click MutagensMenu Save");
        Scene.Run(1);
        Assert.Equal("Spin", player.SpecialAction.Method.Name);
        Assert.Equal("skill4", Scene.Get<Image>("SpecialAction").sprite.name);
        Assert.Null(GameObject.Find("MutagensMenuCanvas"));
    }

    /// <summary>
    /// Sends begin-drag and drag to the item and drop to the slot. End-drag goes to the item's path
    /// under the slot, so the drop must have moved the item there under the same name.
    /// </summary>
    private static void Drag(string item, string slot)
    {
        Program.Execute("click " + item + " OnBeginDrag");
        Program.Execute("click " + item + " OnDrag");
        Program.Execute("click " + slot + " OnDrop");
        // For ".../Collected1/RedMutagen(Clone)" this gives "RedMutagen(Clone)".
        string name = item.Substring(item.LastIndexOf('/') + 1);
        Program.Execute("click " + slot + "/" + name + " OnEndDrag");
    }
}
