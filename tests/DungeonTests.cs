/*
 * Loads MainScene and checks the board that BoardCreator lays out. It covers the room count, the
 * doors at each corridor's ends, the outer walls, the boss in the first room and the 20×20 hide
 * room's lava, ice, lock and key puzzle. It also checks the maze and portals in the last room, the
 * player and MutagenB at the middle room, and leaders among the zombies. The second test shrinks
 * the rooms and asks for more chests than fit, then checks that the first step ends within a
 * minute without exceptions. Inside and At work on world positions of sprite renderers found by
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DungeonTests
{
    /// <summary>
    /// The box is half-open: a room at xPos 3 with width 5 covers x from 3 up to but not including
    /// 8, so x = 8 lies outside.
    /// </summary>
    private static bool Inside(Room room, Vector3 p)
    {
        return p.x >= room.xPos && p.x < room.xPos + room.roomWidth && p.y >= room.yPos && p.y < room.yPos + room.roomHeight;
    }

    /// <summary>
    /// Returns the positions of every SpriteRenderer whose object has exactly this name, duplicates
    /// included; callers pass clone names ending in (Clone).
    /// </summary>
    private static Vector3[] At(string name)
    {
        return Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == name).Select(r => r.transform.position).ToArray();
    }

    [Fact]
    public void SetupSceneLaysOutRoomsCorridorsBossPuzzleMazePortalsAndThePlayer()
    {
        Scene.Load("MainScene", 1);
        Scene.Run(1);
        Assert.Empty(EngineLoop.exceptions);
        BoardCreator board = Scene.Find<BoardCreator>();
        Room[] rooms = board.rooms;
        Assert.InRange(rooms.Length, 15, 19);
        // corridors is private, so it is read through reflection; renaming the field makes
        // GetField return null and the test fails.
        Corridor[] corridors = (Corridor[])typeof(BoardCreator).GetField("corridors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
        // Door tags are keyed by exact world position, which works because Vector3 equality and
        // hashing are exact. A later door at the same spot overwrites an earlier one.
        Dictionary<Vector3, string> tags = new Dictionary<Vector3, string>();
        foreach (SpriteRenderer r in Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name.StartsWith("Door") || r.name.StartsWith("LockedDoor")))
        {
            tags[r.transform.position] = r.tag;
        }
        // Every corridor must start at a door tagged …Exit. Only the corridor at index Length / 2
        // must end at a tag starting with Locked; for 16 corridors that is index 8. For the others
        // the empty prefix matches any tag.
        for (int i = 0; i < corridors.Length; i++)
        {
            string locked = i == corridors.Length / 2 ? "Locked" : "";
            Assert.EndsWith("Exit", tags[new Vector3(corridors[i].startXPos, corridors[i].startYPos, 0f)]);
            Assert.StartsWith(locked, tags[new Vector3(corridors[i].EndPositionX, corridors[i].EndPositionY, 0f)]);
        }
        Assert.Equal(2, tags.Values.Count(t => t.StartsWith("Locked")));
        Assert.Equal(1204, At("OuterWall(Clone)").Length);
        Assert.NotEmpty(At("Wall(Clone)"));
        Assert.NotEmpty(At("Chest(Clone)"));

        // Room order carries the roles: index 0 holds the boss, index 1 is the hide room and the
        // last index holds the maze.
        Assert.True(Inside(rooms[0], At("Boss(Clone)").Single()));
        Room hide = rooms[1];
        Assert.Equal(new[] { 20, 20 }, new[] { hide.roomWidth, hide.roomHeight });
        Assert.Equal(26, At("Lava(Clone)").Count(p => Inside(hide, p)));
        Assert.Equal(5, At("IceUp(Clone)").Count(p => Inside(hide, p)));
        Assert.Equal(5, At("IceRight(Clone)").Count(p => Inside(hide, p)));
        Assert.Equal(3, At("SpecialPoint(Clone)").Count(p => Inside(hide, p)));
        // Locks and keys are summed over all four colours: six locks and seven keys inside the
        // hide room.
        Assert.Equal(6, new[] { "Blue", "Green", "Orange", "Yellow" }.Sum(c => At("Lock" + c + "(Clone)").Count(p => Inside(hide, p))));
        Assert.Equal(7, new[] { "Blue", "Green", "Orange", "Yellow" }.Sum(c => At("Key" + c + "(Clone)").Count(p => Inside(hide, p))));
        Assert.NotEmpty(At("HideRoomWall(Clone)"));

        Room maze = rooms[rooms.Length - 1];
        Assert.NotEmpty(At("MazeWall(Clone)"));
        Assert.All(At("MazeWall(Clone)"), p => Assert.True(Inside(maze, p)));
        Assert.True(Inside(maze, At("MazePrize(Clone)").Single()));
        Assert.True(Inside(maze, At("BossKey(Clone)").Single()));
        Assert.Equal(3, At("Portal(Clone)").Length);

        // The player starts on the corner (xPos, yPos) of the room at RoundToInt(Length × 0.5), so
        // 16 rooms give index 8. MutagenB lies one unit to the right of it.
        Room middle = rooms[Mathf.RoundToInt(rooms.Length * 0.5f)];
        Assert.Equal(new Vector3(middle.xPos, middle.yPos, 0f), Scene.Player.transform.position);
        Assert.Equal(new Vector3(middle.xPos + 1, middle.yPos, 0f), GameObject.Find("MutagenB").transform.position);
        // Rooms between the hide room and the maze that have zombies but no cowboys must also have
        // a zombie leader. The last check only asks for some leader anywhere.
        for (int i = 2; i < rooms.Length - 1; i++)
        {
            Room room = rooms[i];
            if (At("Zombie(Clone)").Any(p => Inside(room, p)) && !At("Cowboy(Clone)").Any(p => Inside(room, p)))
            {
                Assert.Contains(At("ZombieLeader(Clone)"), p => Inside(room, p));
            }
        }
        Assert.NotEmpty(At("ZombieLeader(Clone)").Concat(At("CowboyLeader(Clone)")));
    }

    [Fact]
    public void SmallRoomsTakeTheirOnlyWallCandidateAndStopAddingChestsWhenFull()
    {
        Scene.Load("MainScene", 1);
        BoardCreator board = Scene.Find<BoardCreator>();
        // Small rooms and a fixed request of 120 chests make the chest placement run out of space.
        board.roomWidth = board.roomHeight = new IntRange(10, 11);
        board.chestsCount = new IntRange(120, 120);
        // The first step runs on a worker task with a 60-second limit, so a placement loop that
        // never ends fails the test instead of hanging it.
        Assert.True(Task.Run(() => Scene.Run(1)).Wait(60000));
        Assert.Empty(EngineLoop.exceptions);
        Room middle = board.rooms[Mathf.RoundToInt(board.rooms.Length * 0.5f)];
        // Every cell of the player's room must pass
        // lockedObjectsArea.checkIfAreaContainsSinglePlace, and no chest may sit on the player's
        // spot.
        for (int x = middle.xPos; x < middle.xPos + middle.roomWidth; x++)
        {
            for (int y = middle.yPos; y < middle.yPos + middle.roomHeight; y++)
            {
                Assert.True(board.lockedObjectsArea.checkIfAreaContainsSinglePlace(x, y));
            }
        }
        Assert.DoesNotContain(Scene.Player.transform.position, At("Chest(Clone)"));
    }
}
