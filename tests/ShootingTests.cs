/*
 * Checks player shooting in the dungeon, by arrow keys and by mouse, through the bullets tagged
 * PlayerBullet and the drawn cursor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests
{
    private static Bullet[] Bullets()
    {
        return Object.FindObjectsOfType<Bullet>().Where(b => b.CompareTag("PlayerBullet")).ToArray();
    }

    [Fact]
    public void ArrowKeysFireSpacedBulletsThatAreDestroyedSixUnitsAway()
    {
        Player player = Scene.Dungeon();
        // With specStats5 at 1, each bullet deals 15 damage.
        PlayerPrefs.SetInt("specStats5", 1);
        // Holding the right arrow for 30 frames fires exactly two bullets, so shots are spaced in
        // time.
        Scene.Run(30, KeyCode.RightArrow);
        Bullet[] bullets = Bullets();
        Assert.Equal(2, bullets.Length);
        Assert.Equal(15, bullets[0].Damage);
        Assert.True(bullets[0].transform.position.x > player.transform.position.x + 1);
        Assert.Equal(player.transform.position.y, bullets[0].transform.position.y);
        // Sixty more frames carry them far enough to be destroyed, leaving none.
        Scene.Run(60);
        Assert.Empty(Bullets());
    }

    [Fact]
    public void MouseShootingFiresTowardThePointerAndDrawsTheCursor()
    {
        Player player = Scene.Dungeon(keyboardShooting: false);
        // At x 512 the bullet fires straight up, level with the player's x.
        Program.Execute("mouse 512 700");
        Scene.Run(5, KeyCode.Mouse0);
        Bullet bullet = Bullets().Single();
        Assert.True(bullet.transform.position.y > player.transform.position.y);
        Assert.Equal(player.transform.position.x, bullet.transform.position.x, 3);
        // The cursor is drawn 32 pixels up and left of the pointer, with y flipped on a 768-pixel
        // screen: 768 - 700 - 32 = 36.
        Rect cursor = GUI.drawn.Single().Key;
        Assert.Equal(512 - 32, cursor.x);
        Assert.Equal(768 - 700 - 32, cursor.y);
    }
}
