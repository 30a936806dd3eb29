/*
 * Checks player movement in the dungeon and its side effects: walking speed, both cameras
 * following, the P zoom, ice pushing the player and lava burning.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void WalkingMovesAtSpeedWithCameraAndMinimapZoomIcePushAndLavaBurns()
    {
        Player player = Scene.Dungeon();
        Vector3 start = player.transform.position;
        // Holding A for 60 frames should carry the player about 5 units left; the range allows for
        // frame timing.
        Scene.Run(60, KeyCode.A);
        Assert.InRange(start.x - player.transform.position.x, 4.8f, 5.2f);
        Assert.Equal(player.transform.position.x, GameObject.Find("Main Camera").transform.position.x);
        // The minimap camera is checked one frame later than the main camera.
        Scene.Run(1);
        Assert.Equal(player.transform.position.x, GameObject.Find("MiniMapCamera").transform.position.x);

        // P zooms the main camera out to 10 while held, back to 5 once released.
        Scene.Run(1, KeyCode.P);
        Assert.Equal(10f, Camera.main.orthographicSize);
        Scene.Run(1);
        Assert.Equal(5f, Camera.main.orthographicSize);

        GameObject ice = Scene.Spawn("IceUp", player.transform.position);
        Scene.Run(10);
        Assert.True(player.transform.position.y > start.y);
        Object.Destroy(ice);

        float health = player.health.MyCurrentValue;
        Scene.Spawn("Lava", player.transform.position);
        Scene.Run(10);
        // Lava costs exactly 10 health over these frames and lights the fire effect, whose
        // particle rises and whose children are all gone after 150 more frames.
        Assert.Equal(health - 10, player.health.MyCurrentValue);
        Assert.True(player.fireEffect.activeSelf);
        Transform particle = player.fireEffect.transform.GetChild(0);
        float y = particle.position.y;
        Scene.Run(30);
        Assert.True(particle.position.y > y);
        Scene.Run(120);
        Assert.Equal(0, player.fireEffect.transform.childCount);
    }
}
