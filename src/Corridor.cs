using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A straight corridor leaving a room. It starts on the room's wall ring and runs corridorLength
/// cells outward; its first and last cells become doors, and the next room's wall ring sits on its
/// last cell.
/// </summary>
public class Corridor
{
    public int startXPos;
    public int startYPos;
    public int corridorLength;
    public Direction direction;

    public int EndPositionX
    {
        get
        {
            if (direction == Direction.East)
            {
                return startXPos + corridorLength - 1;
            }
            if (direction == Direction.West)
            {
                return startXPos - corridorLength + 1;
            }
            return startXPos;
        }
    }

    public int EndPositionY
    {
        get
        {
            if (direction == Direction.North)
            {
                return startYPos + corridorLength - 1;
            }
            if (direction == Direction.South)
            {
                return startYPos - corridorLength + 1;
            }
            return startYPos;
        }
    }

    /// <summary>
    /// Picks a side of the room, never the one it was entered through unless this is the first
    /// corridor, where a next room of the largest size the ranges give still fits on the board.
    /// Every caller passes false for the last flag.
    /// </summary>
    public void SetupCorridor(Room room, IntRange length, IntRange roomWidth, IntRange roomHeight, int columns, int rows, bool firstCorridor, bool reserved)
    {
        int maxLength = Mathf.Max(length.m_Min, length.m_Max - 1);
        int maxWidth = Mathf.Max(roomWidth.m_Min, roomWidth.m_Max - 1);
        int maxHeight = Mathf.Max(roomHeight.m_Min, roomHeight.m_Max - 1);

        List<Direction> fitting = new List<Direction>();
        for (Direction d = Direction.North; d <= Direction.West; d++)
        {
            bool back = !firstCorridor && d == (Direction)(((int)room.enteringCorridor + 2) % 4);
            bool fits = false;
            switch (d)
            {
                case Direction.North:
                    fits = room.yPos + room.roomHeight + maxLength + maxHeight <= rows - 1;
                    break;
                case Direction.East:
                    fits = room.xPos + room.roomWidth + maxLength + maxWidth <= columns - 1;
                    break;
                case Direction.South:
                    fits = room.yPos - maxLength - maxHeight >= 1;
                    break;
                case Direction.West:
                    fits = room.xPos - maxLength - maxWidth >= 1;
                    break;
            }
            if (fits && !back)
            {
                fitting.Add(d);
            }
        }
        direction = fitting[Random.Range(0, fitting.Count)];
        corridorLength = length.Random;

        switch (direction)
        {
            case Direction.North:
                startXPos = Random.Range(room.xPos, room.xPos + room.roomWidth);
                startYPos = room.yPos + room.roomHeight;
                break;
            case Direction.East:
                startXPos = room.xPos + room.roomWidth;
                startYPos = Random.Range(room.yPos, room.yPos + room.roomHeight);
                break;
            case Direction.South:
                startXPos = Random.Range(room.xPos, room.xPos + room.roomWidth);
                startYPos = room.yPos - 1;
                break;
            case Direction.West:
                startXPos = room.xPos - 1;
                startYPos = Random.Range(room.yPos, room.yPos + room.roomHeight);
                break;
        }
    }
}
