/*
 * Loads the Rooms scene with a fixed seed and checks the generated layout by sprite names and x
 * positions, then checks the pause menu's buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomsTests
{
    /// <summary>
    /// Returns the x position of every sprite renderer named exactly so, including the "(Clone)"
    /// suffix Unity gives instantiated copies.
    /// </summary>
    private static float[] Xs(string name)
    {
        return Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == name).Select(r => r.transform.position.x).ToArray();
    }

    [Fact]
    public void FourWalledRoomsWithExitsTheMazeKeysAndZombies()
    {
        // Seed 2 fixes the generated layout, so exact positions can be asserted.
        Scene.Load("Rooms", 2);
        Scene.Run(1);
        float[] outer = Xs("OuterWall(Clone)");
        // Each of these x values is a wall column of a room and holds 21 or 22 outer wall pieces.
        foreach (float x in new float[] { 0, 21, 40, 61, 80, 101, 120, 141 })
        {
            Assert.InRange(outer.Count(o => o == x), 21, 22);
        }
        Assert.Equal(new float[] { 21, 101, 141 }, Xs("RightExit(Clone)"));
        Assert.Equal(new float[] { 61 }, Xs("LockedRightExit(Clone)"));
        Assert.Equal(new float[] { 40, 80, 120 }, Xs("LeftExit(Clone)"));
        Assert.NotEmpty(Xs("MazeWall(Clone)"));
        Vector3[] maze = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "MazeWall(Clone)").Select(r => r.transform.position).ToArray();
        // The maze fills the even grid from x 82 to 100 and y 4 to 18, and no maze wall lies
        // outside x 81 to 100.
        for (int x = 82; x <= 100; x += 2)
        {
            for (int y = 4; y <= 18; y += 2)
            {
                Assert.Contains(new Vector3(x, y, 0f), maze);
            }
        }
        Assert.All(Xs("MazeWall(Clone)"), x => Assert.InRange(x, 81, 100));
        // Ordinary walls and keys keep out of the maze room's span between 80 and 101.
        Assert.All(Xs("Wall(Clone)").Concat(Xs("KeyBlue(Clone)")).Concat(Xs("KeyGreen(Clone)")), x => Assert.True(x < 80 || x > 101));
        float[] zombies = Xs("Zombie(Clone)").Concat(Xs("ZombieLeader(Clone)")).ToArray();
        // Zombies appear only in the rooms spanning 40 to 61 and 120 to 141, each with a leader.
        Assert.All(zombies, x => Assert.True((x > 40 && x < 61) || (x > 120 && x < 141)));
        Assert.Contains(Xs("ZombieLeader(Clone)"), x => x < 61);
        Assert.Contains(Xs("ZombieLeader(Clone)"), x => x > 120);
        Assert.Equal(new float[] { 20 }, Xs("HideRoomDoor(Clone)"));
    }

    [Fact]
    public void EscapePausesAndTheButtonsResumeOrLeave()
    {
        Scene.Load("Rooms", 2);
        // Escape shows the menu on the next frame, pausing with timeScale 0 and showing the
        // cursor.
        Scene.Run(1, KeyCode.Escape);
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("MenuCanvas"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible);
        Program.Execute("click MenuManager ContinueButton");
        Scene.Run(1);
        Assert.Null(GameObject.Find("MenuCanvas"));
        Assert.Equal(1f, Time.timeScale);
        // Restart loads Specialities; each later button first reloads Rooms through
        // Program.Execute.
        Program.Execute("click MenuManager RestartButton");
        Scene.Run(1);
        Assert.Equal("Specialities", SceneManager.GetActiveScene().name);
        Program.Execute("load Rooms");
        Program.Execute("click MenuManager BackToStart");
        Scene.Run(1);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        Program.Execute("load Rooms");
        Program.Execute("click MenuManager ExitButton");
        Assert.True(Application.quit);
    }
}
