/*
 * Drives the dungeon scene through the Scene helpers to check what happens when the player touches
 * pickups, keys, locks, doors, the maze prize and portals. Each test starts from Scene.Dungeon,
 * which wipes PlayerPrefs and parks the player on an empty spot, so an object spawned at the
 * player's position overlaps at once. Assertions read player fields, PlayerPrefs, UI Text and
 * audio sources, and each step builds on the state left by the one before, so their order matters.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests
{
    [Fact]
    public void CoinsHeartsAndSpecialPointsArePickedUp()
    {
        Player player = Scene.Dungeon();
        // Two frames let the overlap trigger fire and the resulting destroy take effect.
        GameObject coin = Scene.Spawn("Coin", player.transform.position);
        Scene.Run(2);
        // Unity's overloaded == makes a destroyed object compare equal to null, which is how the
        // coin's removal is checked.
        Assert.True(coin == null);
        Assert.Equal(1, player.coinsNumber);
        // Load cleared PlayerPrefs, so a stored count of 1 comes from this pickup alone.
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("x 1", Scene.Get<Text>("CoinsText").text);
        Assert.True(Scene.Sound("Coin01").isPlaying);

        // Damage comes first so the heart has something to restore before its health is compared.
        player.GetDmg(100);
        Scene.Spawn("Heart", player.transform.position);
        Scene.Run(2);
        Assert.Equal(100f, player.health.MyCurrentValue);
        Assert.Equal("Health +50", Scene.Get<Text>("KeyText").text);

        // A special point also adds to the coin count, taking it from 1 to 2.
        Scene.Spawn("SpecialPoint", player.transform.position);
        Scene.Run(2);
        Assert.Equal(2, player.coinsNumber);
        Assert.Equal("x 2", Scene.Get<Text>("CoinsText").text);
    }

    [Fact]
    public void KeysLightTheirIconAndOpenTheirLocksAndExitsMoveThePlayer()
    {
        Player player = Scene.Dungeon();
        // The icon's Image colour tracks the blue key: white while held, gray once spent.
        KeyUI blueIcon = Scene.Get<KeyUI>("KeyBlueIcon");
        Scene.Spawn("KeyBlue", player.transform.position);
        Scene.Run(2);
        Assert.True(player.bluekey);
        Assert.Equal(Color.white, blueIcon.GetComponent<Image>().color);
        // Taking the blue key turns every blue lock's collider into a trigger so the player can
        // pass, while green locks stay solid.
        foreach (GameObject blueLock in GameObject.FindGameObjectsWithTag("LockBlue"))
        {
            Assert.True(blueLock.GetComponent<BoxCollider2D>().isTrigger);
        }
        Assert.False(GameObject.FindGameObjectWithTag("LockGreen").GetComponent<BoxCollider2D>().isTrigger);

        GameObject blueLockHere = Scene.Spawn("LockBlue", player.transform.position);
        // This lock is spawned after the key was taken, so its trigger flag is set by hand before
        // the player touches it.
        blueLockHere.GetComponent<BoxCollider2D>().isTrigger = true;
        Scene.Run(2);
        // Passing through the lock consumes both the lock and the key.
        Assert.True(blueLockHere == null);
        Assert.False(player.bluekey);
        Assert.Equal(Color.gray, blueIcon.GetComponent<Image>().color);

        Scene.Spawn("BossKey", player.transform.position);
        Scene.Run(2);
        Assert.True(player.bossKey);
        // Either outcome passes: the locked north exit is removed or has become a trigger.
        Assert.True(GameObject.FindGameObjectWithTag("LockedNorthExit") == null || GameObject.FindGameObjectWithTag("LockedNorthExit").GetComponent<BoxCollider2D>().isTrigger);

        Vector3 start = player.transform.position;
        Scene.Spawn("DoorNorth", start);
        Scene.Run(2);
        // A north door moves the player 15.6 units up, compared to three decimal places.
        Assert.Equal(start.y + 15.6f, player.transform.position.y, 3);
        start = player.transform.position;
        // A locked west door, once a trigger, moves the player 15.8 units left.
        Scene.Spawn("LockedDoorWest", start).GetComponent<BoxCollider2D>().isTrigger = true;
        Scene.Run(2);
        Assert.Equal(start.x - 15.8f, player.transform.position.x, 3);
    }

    [Fact]
    public void MazePrizePaysFiveCoinsOnlyWhenLeftInTime()
    {
        Player player = Scene.Dungeon();
        Scene.Spawn("MazePrize", player.transform.position);
        // After the prize is taken, TimerText holds a countdown that after these frames parses to
        // a value between 9 and 9.9.
        Scene.Run(30);
        Assert.True(player.hasTreasure);
        Text timer = Scene.Get<Text>("TimerText");
        Assert.InRange(float.Parse(timer.text), 9f, 9.9f);
        // Leaving through a door while the timer runs pays 5 coins and removes the timer image.
        Scene.Spawn("DoorEast", player.transform.position);
        Scene.Run(2);
        Assert.Equal(5, player.coinsNumber);
        Assert.Equal("Maze Room prize\nCoins: +5", Scene.Get<Text>("KeyText").text);
        Assert.Null(GameObject.Find("TimerImage"));

        Scene.Spawn("MazePrize", player.transform.position);
        Scene.Run(2);
        // The timer is forced almost to zero so the next frames run it out; leaving afterwards
        // pays nothing and the count stays at 5.
        timer.GetComponent<Timer>().myTimer = 0.05f;
        Scene.Run(2);
        Scene.Spawn("DoorWest", player.transform.position);
        Scene.Run(2);
        Assert.Equal(5, player.coinsNumber);
        Assert.Null(GameObject.Find("TimerImage"));
    }

    [Fact]
    public void PortalsSayWhetherTheyAreActiveAndTheMenuMovesThePlayer()
    {
        Player player = Scene.Dungeon();
        Scene.Spawn("Portal", player.transform.position);
        Scene.Run(2);
        // Without the treasure the portal refuses to teleport and says so.
        Assert.False(player.isPossibleToTeleport);
        Assert.StartsWith("Portals are not activated!", Scene.Get<Text>("StrategyText").text);

        // The treasure flag is set directly, and the player is moved 5 units along x before a
        // second portal is spawned there.
        player.hasTreasure = true;
        player.transform.position += new Vector3(5f, 0f, 0f);
        Scene.Spawn("Portal", player.transform.position);
        Scene.Run(2);
        Assert.Equal("Press L to activate portal", Scene.Get<Text>("StrategyText").text);
        // L opens the portal canvas, which is found on the following frame.
        Scene.Run(1, KeyCode.L);
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("PortalCanvas"));
        // Escape and Continue, then Escape again, bring up the pause canvas before L reopens the
        // portal menu.
        Scene.Run(1, KeyCode.Escape);
        Program.Execute("click MutagensMenu ContinueButton");
        Scene.Run(1);
        Scene.Run(1, KeyCode.Escape);
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("PauseCanvas"));
        Program.Execute("click MutagensMenu ContinueButton");
        Scene.Run(1, KeyCode.L);
        Scene.Run(1);
        Text decision = Scene.Get<Text>("PortalCanvas/PortalImage/TeleportDecisionText");
        // The boss room button refuses while the boss lives, explaining why in the decision text.
        Program.Execute("click MutagensMenu GoToBossRoomButton");
        Assert.Equal("You have to kill the boss if you want to go there!", decision.text);
        Program.Execute("click MutagensMenu GoToMazeRoomButton");
        // The maze and start buttons put the player on the second and third Portal-tagged objects,
        // in the order FindGameObjectsWithTag returns them.
        Assert.Equal(GameObject.FindGameObjectsWithTag("Portal")[1].transform.position, player.transform.position);
        Program.Execute("click MutagensMenu GoToStartRoomButton");
        Assert.Equal(GameObject.FindGameObjectsWithTag("Portal")[2].transform.position, player.transform.position);
    }
}
