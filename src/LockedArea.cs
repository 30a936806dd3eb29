/*
 * Keeps a width-by-height grid of cells, marked 1 when taken and 0 when free. Callers mark
 * rectangles or single cells and ask whether a rectangle or cell already holds a mark, so a
 * placement can be tested before it is recorded. The tetris methods turn a point, a wall direction
 * and a type into one fixed rectangle per pair. The add and check variants use the same
 * rectangles, so a recorded shape blocks an identical later test.
 */
using UnityEngine;

public class LockedArea
{
    private int[,] area;
    private int mapWidth;
    private int mapHeight;

    public LockedArea(int mapWidth, int mapHeight)
    {
        this.mapHeight = mapHeight;
        this.mapWidth = mapWidth;
        // The first index is x, up to mapWidth - 1, and the second is y, up to mapHeight - 1;
        // methods index the grid directly, so coordinates outside it throw
        // IndexOutOfRangeException.
        area = new int[mapWidth, mapHeight];
        initializeArea();

    }

    /// <summary>
    /// A new int array already holds zeros; calling this later clears every mark.
    /// </summary>
    public void initializeArea()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                area[i, j] = 0;
            }
        }
    }

    public void addToArea(int xStart, int xEnd, int yStart, int yEnd)
    {
        // Bounds are inclusive; if any bound is negative the whole rectangle is skipped rather
        // than clipped, so a shape reaching past the low edge adds no marks.
        if (xStart >= 0 && xEnd >= 0 && yStart >= 0 && yEnd >= 0)
        {
            for (int i = xStart; i <= xEnd; i++)
            {
                for (int j = yStart; j <= yEnd; j++)
                {
                    area[i, j] = 1;
                }
            }
        }

    }

    public bool checkIfAreaContains(int xStart, int xEnd, int yStart, int yEnd)
    {
        // Returns true at the first marked cell; if a start exceeds its end the loops never run
        // and the answer is false.
        for (int i = xStart; i <= xEnd; i++)
        {
            for (int j = yStart; j <= yEnd; j++)
            {
                if (area[i, j] == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool checkIfAreaContainsSinglePlace(int x, int y)
    {
        if (area[x, y] == 1)
        {
            return true;
        }
        return false;
    }

    public void addSinglePlaceToArea(int x, int y)
    {
        area[x, y] = 1;
    }


    public void addTetrisCoordinatesToArea(int x, int y, string wallDirection, string type)
    {

        // Each direction accepts three types, and each pair gives one rectangle; any other pair
        // adds nothing. Example: North with North at (10, 10) marks x 7 to 13 and y 6 to 10, which
        // is 35 cells.
        switch (wallDirection)
        {
            case "West":
                switch (type)
                {
                    case "North":
                        addToArea(x, x + 5, y, y + 4);
                        break;
                    // West with West spans x to x + 4 and y - 3 to y + 3, a 5 by 7 block centred
                    // on y, which East with East mirrors toward lower x.
                    case "West":
                        addToArea(x, x + 4, y - 3, y + 3);
                        break;
                    case "South":
                        addToArea(x, x + 5, y - 4, y);
                        break;
                }
                break;

            case "North":
                // tu koordynaty y bo przy deklaracji y jest -1 od centralnej kratki
                switch (type)
                {
                    case "North":
                        addToArea(x - 3, x + 3, y - 4, y);
                        break;
                    case "West":
                        addToArea(x - 4, x + 1, y - 5, y);
                        break;
                    case "East":
                        addToArea(x - 1, x + 4, y - 5, y);
                        break;
                }
                break;
            case "East":
                // tu koordynaty y bo przy deklaracji y jest -1 od centralnej kratki
                switch (type)
                {
                    case "North":
                        addToArea(x - 5, x, y - 1, y + 4);
                        break;
                    case "South":
                        addToArea(x - 5, x, y - 4, y + 1);
                        break;
                    case "East":
                        addToArea(x - 4, x, y - 3, y + 3);
                        break;
                }
                break;
            case "South":
                switch (type)
                {
                    case "West":
                        addToArea(x - 4, x + 1, y, y + 5);
                        break;
                    case "South":
                        addToArea(x - 3, x + 3, y, y + 4);
                        break;
                    case "East":
                        addToArea(x - 1, x + 4, y, y + 5);
                        break;
                }
                break;


        }
    }

    public bool checkIfAreaContainsTetris(int x, int y, string wallDirection, string type)
    {

        // An unknown type under a known direction counts as taken, while an unknown direction
        // falls through to false, so the two kinds of unmatched input get opposite answers.
        switch (wallDirection)
        {
            case "West":
                switch (type)
                {
                    case "North":
                        return checkIfAreaContains(x, x + 5, y, y + 4);
                    case "West":
                        return checkIfAreaContains(x, x + 4, y - 3, y + 3);
                    case "South":
                        return checkIfAreaContains(x, x + 5, y - 4, y);
                    default:
                        return true;
                }

            case "North":
                switch (type)
                {
                    case "North":
                        return checkIfAreaContains(x - 3, x + 3, y - 4, y);
                    case "West":
                        return checkIfAreaContains(x - 4, x + 1, y - 5, y);
                    case "East":
                        return checkIfAreaContains(x - 1, x + 4, y - 5, y);
                    default:
                        return true;
                }
            case "East":
                switch (type)
                {
                    case "North":
                        return checkIfAreaContains(x - 5, x, y - 1, y + 4);
                    case "South":
                        return checkIfAreaContains(x - 5, x, y - 4, y + 1);
                    case "East":
                        return checkIfAreaContains(x - 4, x, y - 3, y + 3);
                    default:
                        return true;
                }
            case "South":
                switch (type)
                {
                    case "West":
                        return checkIfAreaContains(x - 4, x + 1, y, y + 5);
                    case "South":
                        return checkIfAreaContains(x - 3, x + 3, y, y + 4);
                    case "East":
                        return checkIfAreaContains(x - 1, x + 4, y, y + 5);
                    default:
                        return true;
                }

        }
        return false;
    }
}
