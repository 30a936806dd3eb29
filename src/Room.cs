using UnityEngine;

/// <summary>
/// A rectangular room: its floor runs from (xPos, yPos) over roomWidth by roomHeight cells and its
/// wall ring lies one cell outside that.
/// </summary>
public class Room
{
    public int xPos;
    public int yPos;
    public int roomWidth;
    public int roomHeight;
    public Direction enteringCorridor;

    private const int placementAttempts = 50;

    /// <summary>
    /// The first room: sized from the ranges and set in the middle of the board.
    /// </summary>
    public void SetupRoom(IntRange widthRange, IntRange heightRange, int columns, int rows)
    {
        roomWidth = widthRange.Random;
        roomHeight = heightRange.Random;
        xPos = Mathf.RoundToInt(columns / 2f - roomWidth / 2f);
        yPos = Mathf.RoundToInt(rows / 2f - roomHeight / 2f);
    }

    /// <summary>
    /// A room at the corridor's end, its wall ring on the corridor's last cell, inside the board.
    /// Sizes and positions are drawn again, a bounded number of times, until the room and its ring
    /// are clear of the rooms recorded in lockedArea; the last draw stands if none is.
    /// </summary>
    public void SetupRoom(IntRange widthRange, IntRange heightRange, int columns, int rows, Corridor corridor, LockedArea lockedArea)
    {
        enteringCorridor = corridor.direction;
        int endX = corridor.EndPositionX;
        int endY = corridor.EndPositionY;

        for (int attempt = 0; attempt < placementAttempts; attempt++)
        {
            roomWidth = widthRange.Random;
            roomHeight = heightRange.Random;
            switch (corridor.direction)
            {
                case Direction.North:
                    xPos = Random.Range(Mathf.Max(1, endX - roomWidth + 1), Mathf.Min(endX, columns - 1 - roomWidth) + 1);
                    yPos = endY + 1;
                    break;
                case Direction.South:
                    xPos = Random.Range(Mathf.Max(1, endX - roomWidth + 1), Mathf.Min(endX, columns - 1 - roomWidth) + 1);
                    yPos = endY - roomHeight;
                    break;
                case Direction.East:
                    xPos = endX + 1;
                    yPos = Random.Range(Mathf.Max(1, endY - roomHeight + 1), Mathf.Min(endY, rows - 1 - roomHeight) + 1);
                    break;
                case Direction.West:
                    xPos = endX - roomWidth;
                    yPos = Random.Range(Mathf.Max(1, endY - roomHeight + 1), Mathf.Min(endY, rows - 1 - roomHeight) + 1);
                    break;
            }
            if (!lockedArea.checkIfAreaContains(xPos - 1, xPos + roomWidth, yPos - 1, yPos + roomHeight))
            {
                return;
            }
        }
    }
}
