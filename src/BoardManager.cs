/*
 * Builds a level of four rooms side by side. BoardSetup draws floor, outer wall and exit tiles,
 * InitialiseList records the interior cells of one room, and LayoutObjectAtRandom places walls,
 * keys and enemies in each room by shifting those cells right by the room's x offset. The room at
 * offset 80 gets a maze instead: FindNeighbours grows it from a start cell using a random frontier
 * kept in walls, stepping two cells at a time and opening the wall cell between, and DrawMaze puts
 * a maze tile on every cell left closed. walls, visited and visitedWalls are shared fields that
 * are never cleared, so the maze is carved once per instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

public class BoardManager : AbstractBoard
{
    /// <summary>
    /// Serializable lets Unity show and edit the pair in the inspector; LayoutObjectAtRandom treats
    /// both bounds as inclusive.
    /// </summary>
    [Serializable]
	public class Count{
		public int minimum;
		public int maximum;
		
		
		public Count (int min, int max){
			minimum = min;
			maximum = max;
		}
	}

public GameObject[] floorTiles;
    public GameObject[] wallTiles;
    public GameObject[] keyTiles;
    public GameObject[] outerWallTiles;
    public GameObject[] mazeTiles;
    public GameObject rigthExit;
    public GameObject leftExit;
    public GameObject lockedRightExit;
    public GameObject[] zombie;
    public GameObject[] zombieLeader;
    public GameObject hideRoomDoor;

    public int columns = 20;
    public int rows = 20;
    public Count wallCount = new Count(5, 9);
    public Count keyCount = new Count(1, 2);
    public Count zombieCount = new Count(1, 2);
    public Count zombieLeaderCount = new Count(1, 1);
    private Transform boardHolder;
    /// <summary>
    /// Interior cells of one room in column-major order, rows - 4 cells per column (16 by default),
    /// so an index step of 1 moves one cell in y and a step of rows - 4 moves one column in x.
    /// </summary>
    private List <Vector3> gridPositions = new List <Vector3>();
    /// <summary>
    /// Frontier of wall cells that FindNeighbours has yet to try; the same cell can appear more
    /// than once.
    /// </summary>
    private List<Vector3> walls = new List<Vector3>();
    /// <summary>
    /// Passage cells carved so far; once this is non-empty, later layout calls skip the maze.
    /// </summary>
    private List<Vector3> visited = new List<Vector3>();
    /// <summary>
    /// Open cells, the opened walls plus the visited cells; DrawMaze places a maze tile on every
    /// grid cell missing from it.
    /// </summary>
    private List<Vector3> visitedWalls = new List<Vector3>();

    void InitialiseList()
    {
        gridPositions.Clear();
        // Columns 1 to columns and rows 3 to rows - 2: with 20 by 20 that is 20 x 16 = 320 cells,
        // leaving rows 1 and 2 free of random items.
        for (int i = 1; i < columns + 1; i++)
        {
            for (int j = 3; j < rows - 1; j++)
            {
                gridPositions.Add(new Vector3(i, j, 0));
            }
        }
    }


    void BoardSetup()
    {
        // i takes 0, 20, 40 and 60, one room per pass; each pass makes a new Board holder, so
        // boardHolder ends on the last room.
        for (int i = 0; i < (columns * 3+1); i = i + columns)
        {
            boardHolder = new GameObject("Board").transform;
            for (int x = i; x < columns + 2 + i; x++)
            {
                for (int y = 0; y < rows + 2; y++)
                {
                    GameObject toInstantiate = null;
                    // The pass with i == columns * 2 gets no floor; that is the room the maze
                    // fills.
                    if (i != columns * 2)
                    { 
                        toInstantiate = floorTiles[Random.Range(0, floorTiles.Length)];
                    }
                    // Later checks overwrite earlier ones, so the exits replace outer wall tiles.
                    if (x == i || x == columns +1+ i || y == 0 || y == rows + 1)
                    {
                        toInstantiate = outerWallTiles[Random.Range(0, outerWallTiles.Length)];
                    }
                    // With the default 20 by 20 this is the right wall at y = 19; in the second
                    // room the exit is the locked one.
                    if (x == rows + 1 + i && y == columns - 1 )
                    {
                        if (i == columns)
                        {
                            toInstantiate = lockedRightExit;
                        }
                        else
                        {
                            toInstantiate = rigthExit;
                        }
                    }
                    // Every room after the first gets a left exit at y = 2.
                    if (x == i && y == 2 && i>1)
                    {
                        toInstantiate = leftExit;
                    }
                    if (toInstantiate == null)
                    {
                        continue;
                    }
                    // x already includes i, so adding i again puts the rooms at world x offsets 0,
                    // 40, 80 and 120, the same offsets LayoutObjectAtRandom uses.
                    Vector3 tilePosition = new Vector3( x+i, y, 0f);
                    GameObject instance = Instantiate(toInstantiate, tilePosition, Quaternion.identity);
                    instance.transform.SetParent(boardHolder);
                }
            }
        }
        // The door is parented to the holder of the last room.
        Vector3 doorPosition = new Vector3(20f, 1f, 0f);
        GameObject instanceDoor = Instantiate(hideRoomDoor, doorPosition, Quaternion.identity);
        instanceDoor.transform.SetParent(boardHolder);
    }

    /// <summary>
    /// Returns a copy shifted right by xAxis, so gridPositions is unchanged. Repeated calls can
    /// return the same cell.
    /// </summary>
    Vector3 RandomPosition(int xAxis)
    {
            int randomIndex = Random.Range(0, gridPositions.Count);
            Vector3 randomPosition = gridPositions[randomIndex];
            randomPosition[0] = randomPosition[0] + xAxis;
        return randomPosition;
    }

    void LayoutObjectAtRandom(GameObject[] tileArray, int minimum, int maximum, bool wantZombies)
    {
        // Integer Random.Range excludes its upper bound, hence the + 1. The count is drawn once
        // and reused for each room, so wallCount 5 to 9 gives every room the same count from 5 to
        // 9.
        int objectCount = Random.Range(minimum, maximum + 1);
        // i takes 0, 40, 80 and 120, matching the room offsets from BoardSetup.
        for (int i = 0; i < (columns*3+2)*2+1; i+=columns*2)
        {
            if (wantZombies) {
                // Enemies go only to the rooms at offsets 40 and 120.
                if (i == columns * 2 || i == columns * 2 * 3)
                {
                    for (int y = 0; y < objectCount; y++)
                    {
                        Vector3 randomPosition = RandomPosition(i);
                        GameObject instance = tileArray[Random.Range(0, tileArray.Length)];
                        Instantiate(instance, randomPosition, Quaternion.identity);
                    }
                }
            }
             else 
            {
                // The room at offset 80 gets the maze instead of random tiles, carved by the first call.
                if(i == columns * 2 * 2)
                {
                    if (visited.Count == 0)
                    {
                        LayoutObjectAtMaze(i);
                    }
                }
                else { 
                for (int y = 0; y < objectCount; y++)
                {
                    Vector3 randomPosition = RandomPosition(i);
                    GameObject instance = tileArray[Random.Range(0, tileArray.Length)];
                    Instantiate(instance, randomPosition, Quaternion.identity);
                }
            }
        }
        }
    }
    void LayoutObjectAtMaze(int xAxis)
    {
        // Starts from the middle index, 160 with defaults, which is the cell at x = 11, y = 3.
        FindNeighbours(gridPositions[(columns * (rows - 4) / 2)]);

        // The visited cells join the opened walls so DrawMaze leaves both empty.
        visitedWalls.AddRange(visited);
        DrawMaze(xAxis);
    }

    void DrawMaze(int xAxis)
    {

        for (int i = 0; i < columns * (rows - 4); i++)
        {

            if (!visitedWalls.Contains(gridPositions[i]))
            {
                Vector3 tilePosition = new Vector3(gridPositions[i][0] + xAxis, gridPositions[i][1], gridPositions[i][2]);
                Instantiate(mazeTiles[0], tilePosition, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Adds the neighbours at +-1 (the same column, where the cell beyond is in it too) and
    /// +-(rows - 4) (the next columns) in list order to the frontier if they are still closed. A
    /// cell may be added more than once.
    /// </summary>
    void AddWalls(int cellIndex)
    {
        // The lower bound keeps cellIndex - (rows - 4) from going negative.
        if (cellIndex >= (columns) && cellIndex <= ((columns) * (rows - 2)) - ((rows - 2)))
        {
            if (cellIndex % (rows - 4) < (rows - 4) - 2 && visitedWalls.IndexOf(gridPositions[cellIndex + 1]) == -1)
            {
                walls.Add(gridPositions[cellIndex + 1]);
            }
            if (cellIndex % (rows - 4) >= 2 && visitedWalls.IndexOf(gridPositions[cellIndex - 1]) == -1)
            {
                walls.Add(gridPositions[cellIndex - 1]);
            }
            if (visitedWalls.IndexOf(gridPositions[(cellIndex + (rows - 4))]) == -1)
            {
                walls.Add(gridPositions[cellIndex + ((rows - 4))]);
            }
            if (visitedWalls.IndexOf(gridPositions[(cellIndex - (rows - 4))]) == -1)
            {
                walls.Add(gridPositions[cellIndex - ((rows - 4))]);
            }
        }
    }

    void FindNeighbours(Vector3 activeCell)
    {
        int cellIndex = gridPositions.IndexOf(activeCell);
        visited.Add(activeCell);
        AddWalls(cellIndex);
      // Each pass removes one frontier entry and can add up to four. The loop ends when the
      // frontier is empty.
      while (walls.Count > 0) {
            // nextCell is set below to a visited neighbour of the chosen wall cell.
            int nextCell = cellIndex;
            // cellIndex is the start cell and is not changed in the loop, so this check gives the
            // same result on every pass; with defaults it admits 36 to 288.
            if (cellIndex >= (2*columns-4) && cellIndex <= ((columns - 2) * (rows - 2)) - (2 * (columns - 2)))
            {
                int randomIndex = Random.Range(0, walls.Count);
                int wallCell = gridPositions.IndexOf(walls[randomIndex]);
                // Wall cells at index 54 or below, or 270 or above with defaults, are not opened,
                // but they are still removed from the frontier.
                if (wallCell > 3 * (columns - 2) && wallCell < ((columns - 2) * (rows - 2)) - 3 * (columns - 2))
                 {
                    // Each pass repeats the same four checks; the last match in the order +1, -1,
                    // +(rows - 4), -(rows - 4) wins.
                    for (int i = 0; i < visited.Count; i++)
                    {
                        if (visited.Contains(gridPositions[wallCell + 1]))
                        {
                            nextCell = wallCell + 1;
                        }
                        if (visited.Contains(gridPositions[wallCell - 1]))
                        {
                            nextCell = wallCell - 1;
                        }
                        if (visited.Contains(gridPositions[wallCell + (rows - 4)]))
                        {
                            nextCell = wallCell + (rows - 4);
                        }
                        if (visited.Contains(gridPositions[wallCell - (rows - 4)]))
                        {
                            nextCell = wallCell - (rows - 4);
                        }
                    }
                    // The wall lies between nextCell and the cell beyond it, two steps away in the
                    // same direction: a gap of rows - 4 means the next column, a gap of 1 the next
                    // row. Example with defaults: nextCell 160 and wallCell 176 differ by 16, so
                    // the cell beyond is 192; if 192 is unvisited, 176 is opened, 192 is visited
                    // and its walls join the frontier.
                    if (wallCell > nextCell)
                    {
                        if (wallCell - nextCell > 1)
                        {
                            if(!visited.Contains(gridPositions[nextCell+2*(rows-4)]))
                            {
                                visitedWalls.Add(gridPositions[wallCell]);
                                visited.Add(gridPositions[nextCell + 2 * (rows - 4)]);
                                nextCell = nextCell + 2 * (rows - 4);
                                AddWalls(nextCell);
                            }
                        }
                        else if (!visited.Contains(gridPositions[nextCell + 2]))
                        {
                            visitedWalls.Add(gridPositions[wallCell]);
                            visited.Add(gridPositions[nextCell + 2]);
                            nextCell = nextCell + 2;
                            AddWalls(nextCell);
                        }
                    } else { 
                        // Mirror case: the wall is below nextCell or in the previous column, so
                        // the cell beyond is two steps lower.
                        if (nextCell - wallCell > 1)
                        {
                            if (!visited.Contains(gridPositions[nextCell - 2 * (rows - 4)]))
                            {
                                visitedWalls.Add(gridPositions[wallCell]);
                                visited.Add(gridPositions[nextCell - 2 * (rows - 4)]);
                                nextCell = nextCell - 2 * (rows - 4);
                                AddWalls(nextCell);
                            }
                        }
                        else if (!visited.Contains(gridPositions[nextCell - 2]))
                        {
                            visitedWalls.Add(gridPositions[wallCell]);
                            visited.Add(gridPositions[nextCell - 2]);
                            nextCell = nextCell - 2;
                            AddWalls(nextCell);
                        }
                    }
                    


                }
            // The chosen entry is removed whether or not it was opened, so every pass shrinks the
            // frontier by one before the new walls count.
            walls.RemoveAt(randomIndex);
         } 
     }   
    }


    public override void SetupScene()
    {
        // The board is drawn before the grid is filled, and every layout call reads gridPositions,
        // so InitialiseList must run first.
        BoardSetup();
        InitialiseList();
        LayoutObjectAtRandom(wallTiles, wallCount.minimum, wallCount.maximum, false);
        // Zombies and leaders go only to the rooms at offsets 40 and 120.
        LayoutObjectAtRandom(zombie, zombieCount.minimum, zombieCount.maximum, true);
        LayoutObjectAtRandom(zombieLeader, zombieLeaderCount.minimum, zombieLeaderCount.maximum, true);
        // The wall call has already filled visited, so the maze room gets no keys.
        LayoutObjectAtRandom(keyTiles, keyCount.minimum, keyCount.maximum, false);
    }
}
