/*
 * Exercises game rules directly: LockedArea box and tetris marking, Stat clamping, levelling
 * thresholds, bullet damage, and room and corridor generation over many seeds.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void LockedAreaMarksInclusiveBoxesSkipsNegativeStartsAndChecksCells()
    {
        LockedArea area = new LockedArea(30, 30);
        // The box covers x 2 to 4 and y 5 to 6 inclusive, so a query from (4,6) overlaps while one
        // starting at x 5 or ending at x 1 misses.
        area.addToArea(2, 4, 5, 6);
        Assert.True(area.checkIfAreaContains(4, 8, 6, 9));
        Assert.False(area.checkIfAreaContains(5, 8, 0, 30 - 1));
        Assert.False(area.checkIfAreaContains(0, 1, 0, 29));
        Assert.True(area.checkIfAreaContainsSinglePlace(2, 5));
        // A negative start marks nothing, so the cells it names stay free.
        area.addToArea(-1, 3, 0, 0);
        Assert.False(area.checkIfAreaContains(0, 3, 0, 0));
        area.addSinglePlaceToArea(20, 20);
        Assert.True(area.checkIfAreaContainsSinglePlace(20, 20));
        Assert.False(area.checkIfAreaContainsSinglePlace(20, 21));
    }

    /// <summary>
    /// Each row gives the inclusive offsets from the anchor (15,15) that the footprint covers; West
    /// with North, for example, covers x 15 to 20 and y 15 to 19.
    /// </summary>
    [Theory]
    [InlineData("West", "North", 0, 5, 0, 4)]
    [InlineData("West", "West", 0, 4, -3, 3)]
    [InlineData("West", "South", 0, 5, -4, 0)]
    [InlineData("North", "North", -3, 3, -4, 0)]
    [InlineData("North", "West", -4, 1, -5, 0)]
    [InlineData("North", "East", -1, 4, -5, 0)]
    [InlineData("East", "North", -5, 0, -1, 4)]
    [InlineData("East", "South", -5, 0, -4, 1)]
    [InlineData("East", "East", -4, 0, -3, 3)]
    [InlineData("South", "West", -4, 1, 0, 5)]
    [InlineData("South", "South", -3, 3, 0, 4)]
    [InlineData("South", "East", -1, 4, 0, 5)]
    public void TetrisFootprintsAreMarkedAndCheckedAlike(string wall, string type, int x0, int x1, int y0, int y1)
    {
        LockedArea area = new LockedArea(30, 30);
        Assert.False(area.checkIfAreaContainsTetris(15, 15, wall, type));
        area.addTetrisCoordinatesToArea(15, 15, wall, type);
        Assert.True(area.checkIfAreaContainsTetris(15, 15, wall, type));
        // Scanning a 20-by-20 window around the anchor catches any cell marked outside the
        // expected footprint.
        for (int x = 5; x < 25; x++)
        {
            for (int y = 5; y < 25; y++)
            {
                bool inside = x >= 15 + x0 && x <= 15 + x1 && y >= 15 + y0 && y <= 15 + y1;
                Assert.Equal(inside, area.checkIfAreaContainsSinglePlace(x, y));
            }
        }
    }

    [Fact]
    public void UnknownTetrisShapesMarkNothingAndCountAsTaken()
    {
        LockedArea area = new LockedArea(30, 30);
        // West with East marks no cell at all, yet the tetris check reports it taken, while Up
        // with North reports it free.
        area.addTetrisCoordinatesToArea(15, 15, "West", "East");
        Assert.False(area.checkIfAreaContains(0, 29, 0, 29));
        Assert.True(area.checkIfAreaContainsTetris(15, 15, "West", "East"));
        Assert.False(area.checkIfAreaContainsTetris(15, 15, "Up", "North"));
    }

    [Fact]
    public void StatClampsItsValueAndShowsTheClampedValueAndFill()
    {
        Scene.Load("Specialities");
        GameObject bar = new GameObject("Bar");
        bar.AddComponent<Image>();
        Stat stat = bar.AddComponent<Stat>();
        Text label = new GameObject("Label").AddComponent<Text>();
        // The label and lerp speed are private, so reflection sets them; the high speed lets one
        // frame bring the fill to 75/150 = 0.5.
        typeof(Stat).GetField("statValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stat, label);
        typeof(Stat).GetField("lerpSpeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stat, 60f);
        stat.Initialize(75, 150);
        Assert.Equal("75/150", label.text);
        Scene.Run(1);
        Assert.Equal(0.5f, bar.GetComponent<Image>().fillAmount);
        // Assigned values are clamped to 0..max before display: 200 shows 150 and -5 shows 0.
        stat.MyCurrentValue = 200;
        Assert.Equal("150/150", label.text);
        stat.MyCurrentValue = -5;
        Assert.Equal("0/150", label.text);

        // With specStats1 at 2, Initialize doubles both values, so 100/100 shows as 200/200.
        PlayerPrefs.SetInt("specStats1", 2);
        stat.Initialize(100, 100);
        Assert.Equal("200/200", label.text);
    }

    [Fact]
    public void LevelRisesAtTheThresholdWhichDoublesAndSpecialPointsStopAtTwenty()
    {
        Player player = Scene.Dungeon();
        // At level 5 the threshold is 100: 99 experience is not enough, one more raises the level,
        // lifts special points to 20 and doubles MaxExp to 200.
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("SpecialPoints", 19);
        Scene.Run(1);
        player.lvl.AddExp(99);
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        player.lvl.AddExp(1);
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Assert.Equal(20, PlayerPrefs.GetInt("SpecialPoints"));
        Assert.Equal(200, PlayerPrefs.GetInt("MaxExp"));
        // Another 200 reaches level 7, but special points stay capped at 20.
        player.lvl.AddExp(200);
        Assert.Equal(7, PlayerPrefs.GetInt("Level"));
        Assert.Equal(20, PlayerPrefs.GetInt("SpecialPoints"));
    }

    /// <summary>
    /// Damage is a base of 10 plus the bonus with a floor of 1: 3 gives 13, and -10 would give 0,
    /// raised to 1.
    /// </summary>
    [Theory]
    [InlineData(3, 13)]
    [InlineData(-10, 1)]
    public void BulletDamageAddsTheBonusAndIsAtLeastOne(int bonus, int damage)
    {
        Player player = Scene.Dungeon();
        Bullet bullet = Scene.Bullet("PlayerBullet", player.transform.position);
        bullet.extendedDMG = bonus;
        Scene.Run(1);
        Assert.Equal(damage, bullet.Damage);
    }

    [Fact]
    public void RoomsAndCorridorsStayOnTheBoardAndMeetAtTheCorridorsEnds()
    {
        // Over 300 seeds, chains of 18 rooms grow on a 100-by-100 board, each room's box plus a
        // one-cell margin locked before its corridor is laid.
        IntRange size = new IntRange(20, 23);
        IntRange length = new IntRange(15, 15);
        for (int seed = 0; seed < 300; seed++)
        {
            Random.InitState(seed);
            LockedArea locked = new LockedArea(200, 200);
            Room room = new Room();
            room.SetupRoom(size, size, 100, 100);
            for (int i = 0; i < 18; i++)
            {
                locked.addToArea(room.xPos - 1, room.xPos + room.roomWidth + 1, room.yPos - 1, room.yPos + room.roomHeight + 1);
                Corridor corridor = new Corridor();
                corridor.SetupCorridor(room, length, size, size, 100, 100, i == 0, false);
                Assert.Equal(15, corridor.corridorLength);
                Assert.True(OnRing(room, corridor.startXPos, corridor.startYPos));
                if (i > 0)
                {
                    // Direction values plus 2 modulo 4 give the opposite way, so a corridor never
                    // leads straight back along the entering one.
                    Assert.NotEqual((Direction)(((int)room.enteringCorridor + 2) % 4), corridor.direction);
                }
                Room next = new Room();
                next.SetupRoom(size, size, 100, 100, corridor, locked);
                Assert.True(OnRing(next, corridor.EndPositionX, corridor.EndPositionY));
                Assert.InRange(next.xPos, 1, 99 - next.roomWidth);
                Assert.InRange(next.yPos, 1, 99 - next.roomHeight);
                room = next;
            }
        }
    }

    /// <summary>
    /// True when the cell lies just outside one side of the room and within that side's span;
    /// corners are excluded.
    /// </summary>
    private static bool OnRing(Room room, int x, int y)
    {
        bool besideX = x == room.xPos - 1 || x == room.xPos + room.roomWidth;
        bool besideY = y == room.yPos - 1 || y == room.yPos + room.roomHeight;
        bool alongX = x >= room.xPos && x < room.xPos + room.roomWidth;
        bool alongY = y >= room.yPos && y < room.yPos + room.roomHeight;
        return (besideX && alongY) || (besideY && alongX);
    }
}
