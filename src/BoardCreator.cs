/*
 * Builds a random level in a Unity scene. SetupScene first fills a column-by-row grid of TileType
 * values with a chain of rooms joined by corridors and turns that grid into tile GameObjects. It
 * then adds outer walls, wall-side tetris blocks, chests, enemies and a boss, a fixed puzzle
 * layout in room 1 and a random maze in the last room. Two shared records steer placement.
 * lockedArea collects each room's rectangle while rooms are laid out. lockedObjectsArea collects
 * cells already taken by the player, mutagens, portals, doorway entrances and placed objects;
 * chests and enemies skip those cells, and tetris blocks are tested against them. The steps depend
 * on SetupScene's order, because corridor tiles overwrite room walls to form doors and each
 * placement step reads the cells locked by the steps before it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Extends AbstractBoard and overrides its SetupScene. The public prefab arrays and ranges are set
/// from outside, while tiles, rooms and corridors are created inside SetupScene.
/// </summary>
public class BoardCreator : AbstractBoard {
    /// <summary>
    /// Set in InstantiateRoomEnemies to the list of room 0's interior cells, the room where the
    /// boss is placed.
    /// </summary>
    public List<Vector3> bossRoomSize;
    public GameObject[] floorTiles;
    public GameObject[] wallTiles;
    public GameObject[] outerWallTiles;
    public GameObject[] doorTilesNorth;
    public GameObject[] doorTilesWest;
    public GameObject[] doorTilesSouth;
    public GameObject[] doorTilesEast;
    public GameObject[] chestTiles;
    public GameObject[] westTetrisTiles;
    public GameObject[] northTetrisTiles;
    public GameObject[] eastTetrisTiles;
    public GameObject[] southTetrisTiles;
    public GameObject[] corridorTiles;
    public GameObject[] lockedDoorNorth;
    public GameObject[] lockedDoorSouth;
    public GameObject[] lockedDoorEast;
    public GameObject[] lockedDoorWest;
    public GameObject mutagenBlue;
    public GameObject mutagenGreen;
    public GameObject mutagenRed;
    public GameObject[] zombie;
    public GameObject[] zombieLeader;
    public GameObject[] shooter;
    public GameObject[] shooterLeader;
    public GameObject[] bomber;
    /// <summary>
    /// Each room draws one entry with Random.Range(0, enemies.Length - 1), whose upper bound is
    /// excluded, and index 3 is read for every room, so at least four entries are needed.
    /// </summary>
    public GameObject[] enemies;
    public Player player;

    /// <summary>
    /// tiles is sized columns by rows, and the outer walls sit one cell outside 0..columns-1 and
    /// 0..rows-1.
    /// </summary>
    public int columns = 100;                                 // The number of columns on the board (how wide it will be).
    public int rows = 100;                                    // The number of rows on the board (how tall it will be).
    public IntRange numRooms = new IntRange(15, 20);         // The range of the number of rooms there can be.
    public IntRange roomWidth = new IntRange(3, 10);         // The range of widths rooms can have.
    public IntRange roomHeight = new IntRange(3, 10);        // The range of heights rooms can have.
    /// <summary>
    /// Both bounds are 15, so every corridor is set up from the single value 15; being private, it
    /// is not exposed like the public ranges.
    /// </summary>
    private IntRange corridorLength = new IntRange(15, 15);    // The range of lengths corridors between rooms can have.
    public IntRange chestsCount = new IntRange(5, 9);        // The range of Chests that can spawn in a room
    private IntRange zombieCount = new IntRange(5, 9);       // The range of zombies that can spawn in a room
    private IntRange shooterCount = new IntRange(5, 9);      // The range of shooters that can spawn in a room
    private IntRange zombieLeaderCount = new IntRange(5, 9); // The range of zombie leaders that can spawn in a room
    /// <summary>
    /// The upper bound is included because InstantiateRoomEnemies draws with maximum + 1, so 1..2
    /// gives one or two copies of the drawn type per room.
    /// </summary>
    public IntRange enemiesCount = new IntRange(1, 2);        // The Count of enemies that can spawn in a room
    /// <summary>
    /// Scratch list that each placement method replaces with a new list for every room;
    /// bossRoomSize keeps one of these lists.
    /// </summary>
    private List<Vector3> gridPositions = new List<Vector3>(); // A list of possible locations to place tiles.
    /// <summary>
    /// Room 1 is sized from these instead of roomWidth and roomHeight; InstantiateHideRoomSetup
    /// uses fixed offsets up to 17 that fit the 20 by 20 default.
    /// </summary>
    public IntRange hideRoomWidth = new IntRange(20, 20);     // The Extra HD room width
    public IntRange hideRoomHeight = new IntRange(20, 20);    // The Extra HD room height

    /// <summary>
    /// Candidate walls for the maze carve in FindNeighbours: neighbours of visited cells, drawn at
    /// random and removed once handled; the same cell can be listed twice.
    /// </summary>
    private List<Vector3> walls = new List<Vector3>();  // Recursive maze Available roads
    /// <summary>
    /// Maze cells reached so far; each one lies two cells from the cell it was carved from.
    /// </summary>
    private List<Vector3> visited = new List<Vector3>(); // Recursive maze generated roads
    /// <summary>
    /// During carving this holds only the walls knocked through; InstantiateMazeSetup then adds the
    /// visited cells and the corridor end, so it becomes the set of open cells that get no
    /// mazeTile.
    /// </summary>
    private List<Vector3> visitedWalls = new List<Vector3>(); // Recursive maze generated visited objects
    /// <summary>
    /// Open maze cells not on the room's outermost row or column; the prize and boss key are drawn
    /// from it.
    /// </summary>
    private List<Vector3> mazeObjectsTiles = new List<Vector3>(); // Maze positions available for special objects
    /// <summary>
    /// Indexed [x][y] with x below columns and y below rows; a fresh array holds TileType.Wall
    /// (value 0) in every cell, and InstantiateTiles draws nothing for Wall.
    /// </summary>
    TileType[][] tiles;                                // A jagged array of tiles with a different tile type in each.
    public Room[] rooms;                               // All the rooms that are created for this board.
    Corridor[] corridors;                              // All the corridors that connect the rooms.
    GameObject boardHolder;                            // GameObject that acts as a container for all other tiles.
    /// <summary>
    /// Receives each room's rectangle grown by one cell on every side and is handed to
    /// Room.SetupRoom for every room after room 0.
    /// </summary>
    LockedArea lockedArea;                             //contains cordinates for rooms and corridors. What area is locked
    /// <summary>
    /// Cells and tetris footprints already taken by objects; it fills in SetupScene's order, so a
    /// placement step avoids only what earlier steps recorded.
    /// </summary>
    public LockedArea lockedObjectsArea;                     //contains cordinates for enemies ,. What area is locked
    public GameObject hrTile;
    public GameObject mazeTile;
    public GameObject[] chipsDoors;
    public GameObject[] chipsKeys;
    public GameObject specialPoint;
    public GameObject mazePrize;
    public GameObject lava;
    public GameObject[] ice;
    public GameObject bossKey;
    public GameObject[] boss;
    /// <summary>
    /// Drawn once in CreateRoomsAndCorridors as 1, 2 or 3, since the integer Random.Range excludes
    /// its upper bound.
    /// </summary>
    private int randomSetMutagen;
    public GameObject[] portals;

    /// <summary>
    /// Plain pair of bounds marked Serializable, so Unity can store and show fields of this type.
    /// </summary>
    [System.Serializable]
    public class Count {
        public int minimum;
        public int maximum;

        public Count(int min, int max) {
            minimum = min;
            maximum = max;
        }
    }

    /// <summary>
    /// Wall has value 0, so every tiles cell starts as Wall until a room or corridor overwrites it;
    /// room borders are written as WallTest, which InstantiateTiles draws with wallTiles.
    /// </summary>
    public enum TileType {
        Wall,               //0
        Floor,              //1
        OuterWall,          //2 
        DoorNorth,          //3
        DoorWest,           //4
        DoorSouth,          //5
        DoorEast,           //6
        WallTest,           //7 HW
        Corridor,           //8
        LockedDoorNorth,    //9
        LockedDoorWest,     //10
        LockedDoorSouth,    //11
        LockedDoorEast      //12
    }

    /// <summary>
    /// Builds the whole level once. Each step reads what earlier steps left in tiles, rooms,
    /// corridors and lockedObjectsArea, so reordering changes the result: running
    /// SetTilesValuesForCorridors before SetTilesValuesForRooms would let room walls overwrite the
    /// door tiles.
    /// </summary>
    public override void SetupScene() {
        // Parent for every grid tile and outer wall made by InstantiateFromArray; the other
        // objects in this class are instantiated without a parent.
        boardHolder = new GameObject("BoardHolder");
        lockedArea = new LockedArea(rows + 100, columns + 100);
        // Starts empty here and is filled across the later steps; it is public, so other code can
        // read it after SetupScene.
        lockedObjectsArea = new LockedArea(rows + 100, columns + 100);

        // Cap on random draws for each wall side when placing a tetris block; a side that reaches
        // it is skipped with a log message.
        int extraAttempts = 20;

        // Must come first, because every later tile write indexes this array.
        SetupTilesArray();
        Debug.Log("1. Tiles set");

        //Create the rooms and corridors by the random parameteres defined in the inspector.
        CreateRoomsAndCorridors();
        Debug.Log("2. Rooms And Corridors created");

        // Setup the tiles the for each room and corridor.
        SetTilesValuesForRooms();
        Debug.Log("3.  Values for romms done");
        // Corridors are written after rooms, so their corridor and door tiles replace the room
        // border and floor cells they cross.
        SetTilesValuesForCorridors();
        Debug.Log("4. Values for corridors done");


        // Go through all the tile arrays...
        InstantiateTiles();
        Debug.Log("5. Ties Initiated");

        //Generate OuterWalls
        InstantiateOuterWalls();
        Debug.Log("6. OuterWalls initiated");

        // Minimum and maximum of 1 mean one block per wall side in each eligible room;
        // extraAttempts caps the draws for each side.
        InstantiateRoomSetupExtension(westTetrisTiles, northTetrisTiles, eastTetrisTiles, southTetrisTiles, 1 , 1, extraAttempts);
        Debug.Log("7. Tetris blocks created");

        //Add chests in the rooms
        InstantiateRoomSetup(chestTiles, chestsCount.m_Min, chestsCount.m_Max);
        Debug.Log("8. Chests added");

        // Runs after the chests, so enemies only take cells the chests left unlocked.
        InstantiateRoomEnemies(enemies, enemiesCount.m_Min, enemiesCount.m_Max);
        Debug.Log("9. Enemies added");

        // The fixed room 1 layout and the maze do not consult lockedObjectsArea; the random steps
        // above already skip room 1 and the last room.
        InstantiateHideRoomSetup();
        Debug.Log("10. HideRoom created");

        InstantiateMazeSetup();
        Debug.Log("11. Maza created");

    }

    // Setup the tiles this class uses to keep track of board setup.
    void SetupTilesArray() {
        // The outer index is x (columns) and the inner index is y (rows); 100 by 100 gives 10,000
        // cells, all starting as Wall.
        tiles = new TileType[columns][];

        for (int i = 0; i < tiles.Length; i++) {
            tiles[i] = new TileType[rows];
        }
    }

    /// <summary>
    /// Builds a chain of rooms in which each room after room 0 is set up from the corridor leaving
    /// the room before it, so room i belongs with corridors[i - 1]. It also places the player, the
    /// mutagens and three portals and locks their cells. At least three rooms are needed, since
    /// rooms[1] and corridors[1] are set without a check.
    /// </summary>
    void CreateRoomsAndCorridors() {

        randomSetMutagen = UnityEngine.Random.Range(1, 4);

        // One corridor fewer than rooms: 15 rooms give 14 corridors, and the last room has no
        // outgoing corridor.
        rooms = new Room[numRooms.Random];
        corridors = new Corridor[rooms.Length - 1];

        // Create Starting room
        rooms[0] = new Room();
        corridors[0] = new Corridor();
        // Room 0 is the only room set up without a previous corridor or lockedArea.
        rooms[0].SetupRoom(roomWidth, roomHeight, columns - 100, rows - 100);
        // Only this corridor passes true as the first flag; every other corridor passes false,
        // false.
        corridors[0].SetupCorridor(rooms[0], corridorLength, roomWidth, roomHeight, columns - 100, rows - 100, true, false);
        // Records the room plus a one-cell margin: a 5 by 4 room at (10, 20) passes x bounds 9 and
        // 16 and y bounds 19 and 25.
        lockedArea.addToArea(rooms[0].xPos - 1, rooms[0].xPos + rooms[0].roomWidth + 1, rooms[0].yPos - 1, rooms[0].yPos + rooms[0].roomHeight + 1);

        rooms[1] = new Room();
        corridors[1] = new Corridor();
        // Room 1 and the corridor leaving it use the hide-room size ranges instead of roomWidth
        // and roomHeight.
        rooms[1].SetupRoom(hideRoomWidth, hideRoomHeight, columns - 100, rows - 100, corridors[0], lockedArea); // Extra HD room set parameters
        corridors[1].SetupCorridor(rooms[1], corridorLength, hideRoomWidth, hideRoomHeight, columns - 100, rows - 100, false, false);
        lockedArea.addToArea(rooms[1].xPos - 1, rooms[1].xPos + rooms[1].roomWidth + 1, rooms[1].yPos - 1, rooms[1].yPos + rooms[1].roomHeight + 1);


        // Setup the rest of the rooms
        for (int i = 2; i < rooms.Length; i++) {
            rooms[i] = new Room();

            // Each room is placed from corridors[i - 1], with lockedArea already holding every
            // earlier room.
            rooms[i].SetupRoom(roomWidth, roomHeight, columns - 100, rows - 100, corridors[i - 1], lockedArea);

            // The last index equals corridors.Length, so the final room gets no corridor: with 15
            // rooms, i = 14 skips this block.
            if (i < corridors.Length) {
                corridors[i] = new Corridor();
                corridors[i].SetupCorridor(rooms[i], corridorLength, roomWidth, roomHeight, columns - 100, rows - 100, false, false);
            }
            lockedArea.addToArea(rooms[i].xPos - 1, rooms[i].xPos + rooms[i].roomWidth + 1, rooms[i].yPos - 1, rooms[i].yPos + rooms[i].roomHeight + 1);

            // Mathf.RoundToInt rounds halves to the even number: 15 rooms give 8 (7.5), 16 give 8
            // and 17 give 8 (8.5). With three or more rooms the index is at least 2, so the loop
            // reaches it.
            if (i == Mathf.RoundToInt(rooms.Length * 0.5f)) {
                //Set player position
                player.transform.position = new Vector3(rooms[i].xPos, rooms[i].yPos, 0f);
                // Player at the room's origin and the three mutagens in the next three cells along
                // x; each cell is locked so no later object lands on it.
                lockedObjectsArea.addSinglePlaceToArea(rooms[i].xPos, rooms[i].yPos);
                mutagenBlue.transform.position = new Vector3(rooms[i].xPos + 1, rooms[i].yPos, 0f);
                lockedObjectsArea.addSinglePlaceToArea(rooms[i].xPos + 1, rooms[i].yPos);
                mutagenRed.transform.position = new Vector3(rooms[i].xPos + 2, rooms[i].yPos, 0f);
                lockedObjectsArea.addSinglePlaceToArea(rooms[i].xPos + 2, rooms[i].yPos);
                mutagenGreen.transform.position = new Vector3(rooms[i].xPos + 3, rooms[i].yPos, 0f);
                lockedObjectsArea.addSinglePlaceToArea(rooms[i].xPos + 3, rooms[i].yPos);
            }


        }
        // Three copies of portals[0], one cell in from the origin of room 0, of the second-to-last
        // room and of the middle room, each cell locked after placing.
        Instantiate(portals[0], new Vector3(rooms[0].xPos + 1, rooms[0].yPos + 1, 0), Quaternion.identity);
        lockedObjectsArea.addSinglePlaceToArea(rooms[0].xPos + 1, rooms[0].yPos + 1);

        Instantiate(portals[0], new Vector3(rooms[rooms.Length - 2].xPos + 1, rooms[rooms.Length - 2].yPos + 1, 0), Quaternion.identity);
        lockedObjectsArea.addSinglePlaceToArea(rooms[rooms.Length - 2].xPos + 1, rooms[rooms.Length - 2].yPos + 1);

        Instantiate(portals[0], new Vector3(rooms[Mathf.RoundToInt(rooms.Length * 0.5f)].xPos + 1, rooms[Mathf.RoundToInt(rooms.Length * 0.5f)].yPos + 1, 0), Quaternion.identity);
        lockedObjectsArea.addSinglePlaceToArea(rooms[Mathf.RoundToInt(rooms.Length * 0.5f)].xPos + 1, rooms[Mathf.RoundToInt(rooms.Length * 0.5f)].yPos + 1);
    }

    /// <summary>
    /// For every room but the last, fills the room plus a one-cell border with Floor and then
    /// rewrites that border as WallTest, leaving a w by h Floor area inside a WallTest ring. The
    /// last room gets only the ring; its inside stays Wall, which InstantiateTiles does not draw,
    /// and the maze fills it later. Every room and its ring must lie inside tiles, or the indexing
    /// throws.
    /// </summary>
    void SetTilesValuesForRooms() {
        // Go through all the rooms...
        for (int i = 0; i < rooms.Length; i++) {
            Room currentRoom = rooms[i];
            if (i != rooms.Length - 1) {
                // ... and for each room go through it's width.
                for (int j = -1; j < currentRoom.roomWidth + 1; j++) {
                    int xCoord = currentRoom.xPos + j;

                    // For each horizontal tile, go up vertically through the room's height.
                    for (int k = -1; k < currentRoom.roomHeight + 1; k++) {
                        int yCoord = currentRoom.yPos + k;

                        // The coordinates in the jagged array are based on the room's position and it's width and height.
                        tiles[xCoord][yCoord] = TileType.Floor;

                    }
                }
            }
            //Setting WestWall coordinates.
            int xPosition = currentRoom.xPos - 1;
            for (int j = -1; j < currentRoom.roomHeight + 1; j++) {
                int yPosition = currentRoom.yPos + j;
                tiles[xPosition][yPosition] = TileType.WallTest;
            }

            //Setting EastWall coordinates.
            xPosition = currentRoom.xPos + currentRoom.roomWidth;
            for (int j = -1; j < currentRoom.roomHeight + 1; j++) {
                int yPosition = currentRoom.yPos + j;
                tiles[xPosition][yPosition] = TileType.WallTest;
            }

            //Setting NorthWall coordinates.
            int yPosition2 = currentRoom.yPos - 1;
            for (int j = -1; j < currentRoom.roomWidth + 1; j++) {
                int xPosition2 = currentRoom.xPos + j;
                tiles[xPosition2][yPosition2] = TileType.WallTest;
            }

            //Setting SouthWall coordinates.
            yPosition2 = currentRoom.yPos + currentRoom.roomHeight;
            for (int j = -1; j < currentRoom.roomWidth + 1; j++) {
                int xPosition2 = currentRoom.xPos + j;
                tiles[xPosition2][yPosition2] = TileType.WallTest;
            }
        }

    }


    /// <summary>
    /// Walks each corridor from its start cell for corridorLength cells and marks them Corridor.
    /// The first and last cells are then overwritten with door tiles facing along the run. Because
    /// this runs after SetTilesValuesForRooms, these tiles replace whatever room cells the corridor
    /// crosses.
    /// </summary>
    void SetTilesValuesForCorridors() {
        // Go through every corridor...
        for (int i = 0; i < corridors.Length; i++) {
            Corridor currentCorridor = corridors[i];
            // and go through it's length.
            for (int j = 0; j < currentCorridor.corridorLength; j++) {
                // Start the coordinates at the start of the corridor.
                int xCoord = currentCorridor.startXPos;
                int yCoord = currentCorridor.startYPos;

                // Depending on the direction, add or subtract from the appropriate
                // coordinate based on how far through the length the loop is.
                switch (currentCorridor.direction) {
                    case Direction.North:
                        yCoord += j;
                        break;
                    case Direction.East:
                        xCoord += j;
                        break;
                    case Direction.South:
                        yCoord -= j;
                        break;
                    case Direction.West:
                        xCoord -= j;
                        break;
                }

                // Set the tile at these coordinates to Corridor.
                tiles[xCoord][yCoord] = TileType.Corridor;


                //Place doors on the start and end of the corridor
                if (currentCorridor.direction == Direction.East) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.DoorEast;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.DoorWest;
                    }
                }
                if (currentCorridor.direction == Direction.West) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.DoorWest;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.DoorEast;
                    }

                }
                if (currentCorridor.direction == Direction.North) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.DoorNorth;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.DoorSouth;
                    }
                }
                if (currentCorridor.direction == Direction.South) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.DoorSouth;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.DoorNorth;
                    }
                }
                ///////////////////////LOCKED DOORS
                if (currentCorridor.direction == Direction.East && i == corridors.Length / 2) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorEast;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorWest;
                    }
                }
                if (currentCorridor.direction == Direction.West && i == corridors.Length / 2) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorWest;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorEast;
                    }

                }
                if (currentCorridor.direction == Direction.North && i == corridors.Length / 2) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorNorth;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorSouth;
                    }
                }
                if (currentCorridor.direction == Direction.South && i == corridors.Length / 2) {
                    if (j == 0) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorSouth;
                    }
                    if (j == currentCorridor.corridorLength - 1) {
                        tiles[xCoord][yCoord] = TileType.LockedDoorNorth;
                    }
                }


            }
        }
    }


    /// <summary>
    /// Draws one random prefab for each cell by its TileType; Wall cells, and any value without a
    /// branch here, produce nothing. Door cells also lock three cells on the side away from the
    /// corridor's run: row j - 1 for a north door, row j + 1 for a south door, column i + 1 for a
    /// west door and column i - 1 for an east door. Objects placed later therefore leave doorways
    /// clear.
    /// </summary>
    void InstantiateTiles() {
        // Go through all the tiles in the jagged array...
        for (int i = 0; i < tiles.Length; i++) {
            for (int j = 0; j < tiles[i].Length; j++) {
                // ... and instantiate a floor tile for it.
                if (tiles[i][j] == TileType.Floor) {
                    InstantiateFromArray(floorTiles, i, j);
                } else if (tiles[i][j] == TileType.OuterWall) {
                    InstantiateFromArray(outerWallTiles, i, j);
                } else if (tiles[i][j] == TileType.WallTest) {
                    InstantiateFromArray(wallTiles, i, j);
                } else if (tiles[i][j] == TileType.DoorNorth) {
                    // Example: a DoorNorth at (20, 30) locks (19, 29), (20, 29) and (21, 29).
                    lockedObjectsArea.addSinglePlaceToArea(i, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j - 1);
                    InstantiateFromArray(doorTilesNorth, i, j);
                } else if (tiles[i][j] == TileType.DoorWest) {
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j + 1);
                    InstantiateFromArray(doorTilesWest, i, j);
                } else if (tiles[i][j] == TileType.DoorSouth) {
                    lockedObjectsArea.addSinglePlaceToArea(i, j + 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j + 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j + 1);
                    InstantiateFromArray(doorTilesSouth, i, j);
                } else if (tiles[i][j] == TileType.DoorEast) {
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j + 1);
                    InstantiateFromArray(doorTilesEast, i, j);
                } else if (tiles[i][j] == TileType.Corridor) {
                    InstantiateFromArray(corridorTiles, i, j);
                } else if (tiles[i][j] == TileType.LockedDoorNorth) {
                    lockedObjectsArea.addSinglePlaceToArea(i, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j - 1);
                    InstantiateFromArray(lockedDoorNorth, i, j);
                } else if (tiles[i][j] == TileType.LockedDoorWest) {
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j + 1);
                    InstantiateFromArray(lockedDoorWest, i, j);
                } else if (tiles[i][j] == TileType.LockedDoorSouth) {
                    lockedObjectsArea.addSinglePlaceToArea(i, j + 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j + 1);
                    lockedObjectsArea.addSinglePlaceToArea(i + 1, j + 1);
                    InstantiateFromArray(lockedDoorSouth, i, j);
                } else if (tiles[i][j] == TileType.LockedDoorEast) {
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j - 1);
                    lockedObjectsArea.addSinglePlaceToArea(i - 1, j + 1);
                    InstantiateFromArray(lockedDoorEast, i, j);
                }
            }
        }


    }

    /// <summary>
    /// Frames the board one cell outside the tiles grid. With 100 columns and rows, the side walls
    /// run at x = -1 and x = 100 for y -1..100 (102 tiles each). The bottom and top rows cover x
    /// 0..99 (100 tiles each), 404 tiles in all, with the corners coming from the side walls.
    /// </summary>
    void InstantiateOuterWalls() {
        // The outer walls are one unit left, right, up and down from the board.
        float leftEdgeX = -1f;
        float rightEdgeX = columns;
        float bottomEdgeY = -1f;
        float topEdgeY = rows;

        // Instantiate both vertical walls (one on each side).
        InstantiateVerticalOuterWall(leftEdgeX, bottomEdgeY, topEdgeY);
        InstantiateVerticalOuterWall(rightEdgeX, bottomEdgeY, topEdgeY);

        // Instantiate both horizontal walls, these are one in left and right from the outer walls.
        InstantiateHorizontalOuterWall(leftEdgeX + 1f, rightEdgeX - 1f, bottomEdgeY);
        InstantiateHorizontalOuterWall(leftEdgeX + 1f, rightEdgeX - 1f, topEdgeY);
    }


    /// <summary>
    /// Both ends are included because the test is &lt;=; steps of 1 stay exact for these
    /// whole-number floats.
    /// </summary>
    void InstantiateVerticalOuterWall(float xCoord, float startingY, float endingY) {
        // Start the loop at the starting value for Y.
        float currentY = startingY;

        // While the value for Y is less than the end value...
        while (currentY <= endingY) {
            // ... instantiate an outer wall tile at the x coordinate and the current y coordinate.
            InstantiateFromArray(outerWallTiles, xCoord, currentY);

            currentY++;
        }
    }

    /// <summary>
    /// Inclusive as well; the horizontal walls start and end one cell inside the vertical ones so
    /// the corners are not doubled.
    /// </summary>
    void InstantiateHorizontalOuterWall(float startingX, float endingX, float yCoord) {
        // Start the loop at the starting value for X.
        float currentX = startingX;

        // While the value for X is less than the end value...
        while (currentX <= endingX) {
            // ... instantiate an outer wall tile at the y coordinate and the current x coordinate.
            InstantiateFromArray(outerWallTiles, currentX, yCoord);

            currentX++;
        }
    }

    /// <summary>
    /// Picks a prefab uniformly, since the integer Random.Range leaves out its upper bound, places
    /// it at (x, y, 0) and parents it to boardHolder. SetupScene must create boardHolder first, and
    /// the array must not be empty.
    /// </summary>
    void InstantiateFromArray(GameObject[] prefabs, float xCoord, float yCoord) {
        // Create a random index for the array.
        int randomIndex = Random.Range(0, prefabs.Length);

        // The position to be instantiated at is based on the coordinates.
        Vector3 position = new Vector3(xCoord, yCoord, 0f);

        // Create an instance of the prefab from the random index of the array.
        GameObject tileInstance = Instantiate(prefabs[randomIndex], position, Quaternion.identity);

        // Set the tile's parent to the board holder.
        tileInstance.transform.parent = boardHolder.transform;
    }

    /// <summary>
    /// One count is drawn per room, with the maximum included: chestsCount 5..9 gives 5 to 9
    /// chests, fewer once the room has no free cell left. Rooms 0 and 1 and the last room get none,
    /// though a count is still drawn for them.
    /// </summary>
    void InstantiateRoomSetup(GameObject[] tileArray, int minimum, int maximum) {
        // Go through all rooms.
        for (int i = 0; i < rooms.Length; i++) {
            // Create a random number between minimum and maximum.
            int tileCount = Random.Range(minimum, maximum + 1);


            // Setup a list for each rooms for their position on the grid.
            gridPositions = new List<Vector3>();

            // Candidates are the room's interior only, x from xPos to xPos + roomWidth - 1 and y
            // from yPos to yPos + roomHeight - 1, not the wall ring.
            for (int j = rooms[i].xPos; j < rooms[i].xPos + rooms[i].roomWidth; j++) {
                for (int k = rooms[i].yPos; k < rooms[i].yPos + rooms[i].roomHeight; k++) {
                    gridPositions.Add(new Vector3(j, k, 0f));
                }
            }

            // Create a certain number of random tiles in random layout to setup the room.
            for (int j = 0; j < tileCount; j++) {

                // HasFreePosition is checked first, so the draw loop below always finds an
                // unlocked cell and ends.
                if (i != 0 && i != 1 && i != rooms.Length - 1 && HasFreePosition(gridPositions)) { // If not first room,HD room or last, and a cell is free

                    Vector3 randomPosition;

                    // Draws with replacement until the cell is absent from lockedObjectsArea, so
                    // it skips doorway cells, the player, mutagens, portals and earlier chests.
                    do {
                        //Get a random position.
                        randomPosition = RandomPosition(gridPositions);
                    } while (lockedObjectsArea.checkIfAreaContainsSinglePlace((int)randomPosition.x, (int)randomPosition.y));

                    // Locking the cell keeps later chests in this room, and the enemies placed
                    // afterwards, off it.
                    lockedObjectsArea.addSinglePlaceToArea((int)randomPosition.x, (int)randomPosition.y);

                    //Instantiate a random tile there.
                    GameObject tileInstance = tileArray[Random.Range(0, tileArray.Length)];
                    // Instantiated without a parent, unlike the grid tiles.
                    Instantiate(tileInstance, randomPosition, Quaternion.identity);
                }
            }
        }
    }


    /// <summary>
    /// For every room except room 1 and the last, tries to put one block from each of the four
    /// arrays against one side of the room. Candidates are the interior cells along that side lying
    /// at least five cells from both ends. A side of length n therefore gives n - 9 cells: 10 gives
    /// 1, 20 gives 11, and anything under 10 gives none. Each block's type string comes from which
    /// array entry was drawn; with the side name, LockedArea uses it to test and then record the
    /// block's cells.
    /// </summary>
    void InstantiateRoomSetupExtension(GameObject[] tetrisWest, GameObject[] tetrisNorth, GameObject[] tetrisEast, GameObject[] tetrisSouth, int minimum, int maximum, int attempts) {
        // Go through all rooms.
        for (int i = 0; i < rooms.Length; i++) {
            // Create a random number between minimum and maximum.
            int tileCount = Random.Range(minimum, maximum + 1);


            // Setup a list for each rooms for their position on the grid.
            List<Vector3> gridPositionsNorth = new List<Vector3>();
            List<Vector3> gridPositionsEast = new List<Vector3>();
            List<Vector3> gridPositionsSouth = new List<Vector3>();
            // The west side reuses the gridPositions field; the other three sides use local lists.
            gridPositions = new List<Vector3>();

            for (int j = rooms[i].xPos; j < rooms[i].xPos + rooms[i].roomWidth; j++) {
                for (int k = rooms[i].yPos; k < rooms[i].yPos + rooms[i].roomHeight; k++) {
                    // West side: column x = xPos, with y from yPos + 5 to yPos + roomHeight - 5
                    // inclusive.
                    if (j == rooms[i].xPos && (k >= rooms[i].yPos + 5 && k <= rooms[i].yPos + rooms[i].roomHeight - 5)) {
                        gridPositions.Add(new Vector3(j, k, 0f));
                    }
                    // The north side here is the top row, y = yPos + roomHeight - 1; the south
                    // side is y = yPos.
                    if (k == rooms[i].yPos + rooms[i].roomHeight - 1 && (j >= rooms[i].xPos + 5 && j <= rooms[i].xPos + rooms[i].roomWidth - 5)) {
                        gridPositionsNorth.Add(new Vector3(j, k, 0f));
                    }
                    if (j == rooms[i].xPos + rooms[i].roomWidth - 1 && (k >= rooms[i].yPos + 5 && k <= rooms[i].yPos + rooms[i].roomHeight - 5)) {
                        gridPositionsEast.Add(new Vector3(j, k, 0f));
                    }
                    if (k == rooms[i].yPos && (j >= rooms[i].xPos + 5 && j <= rooms[i].xPos + rooms[i].roomWidth - 5)) {
                        gridPositionsSouth.Add(new Vector3(j, k, 0f));
                    }
                }
            }

            // Create a certain number of random tiles in random layout to setup the room.
            for (int j = 0; j < tileCount; j++) {
                // Room 0 is not skipped here, unlike in the chest and enemy steps.
                if (i != 1 && i != rooms.Length - 1) { // If not HD room or last


                    GameObject tileInstance = tetrisWest[Random.Range(0, tetrisWest.Length)];
                    string tetrisType;
                    // The type follows the drawn prefab's position in the array: entry 0 gives
                    // North, entry 1 West, any other entry South.
                    if (tileInstance == tetrisWest[0]) {
                        tetrisType = "North";
                    }
                    else if (tileInstance == tetrisWest[1]) {
                        tetrisType = "West";
                    }
                    else {
                        tetrisType = "South";
                    }


                    Vector3 randomPositionWest;
                    int k = 0;
                    // k counts draws; the loop stops when LockedArea reports the block fits or k
                    // reaches attempts (20 here). RandomPosition needs a non-empty candidate list.
                    do {
                        //Get a random position.
                        randomPositionWest = RandomPosition(gridPositions);
                        k++;
                    } while (lockedObjectsArea.checkIfAreaContainsTetris((int)randomPositionWest.x, (int)randomPositionWest.y, "West", tetrisType) && k < attempts);
                    // k equal to attempts counts as failure: nothing is recorded or instantiated,
                    // and the side is logged.
                    if (k != attempts) {
                        lockedObjectsArea.addTetrisCoordinatesToArea((int)randomPositionWest.x, (int)randomPositionWest.y, "West", tetrisType);
                        Instantiate(tileInstance, randomPositionWest, Quaternion.identity);
                    }
                    else {
                        Debug.Log("Room: " + i + " West Wall fail");
                    }


                    GameObject tileInstance2 = tetrisNorth[Random.Range(0, tetrisNorth.Length)];
                    // For the north array, entry 0 gives North, entry 1 West and any other entry
                    // East.
                    if (tileInstance2 == tetrisNorth[0]) {
                        tetrisType = "North";
                    }
                    else if (tileInstance2 == tetrisNorth[1]) {
                        tetrisType = "West";
                    }
                    else {
                        tetrisType = "East";
                    }

                    Vector3 randomPositionNorth;
                    k = 0;
                    do {
                        //Get a random position.
                        randomPositionNorth = RandomPosition(gridPositionsNorth);
                        k++;
                    } while (lockedObjectsArea.checkIfAreaContainsTetris((int)randomPositionNorth.x, (int)randomPositionNorth.y, "North", tetrisType) && k < attempts);
                    if (k != attempts) {
                        lockedObjectsArea.addTetrisCoordinatesToArea((int)randomPositionNorth.x, (int)randomPositionNorth.y, "North", tetrisType);
                        Instantiate(tileInstance2, randomPositionNorth, Quaternion.identity);
                    }
                    else {
                        Debug.Log("Room: " + i + " North Wall fail");
                    }


                    GameObject tileInstance3 = tetrisEast[Random.Range(0, tetrisEast.Length)];

                    // For the east array, entry 0 gives North, entry 1 South and any other entry
                    // East.
                    if (tileInstance3 == tetrisEast[0]) {
                        tetrisType = "North";
                    }
                    else if (tileInstance3 == tetrisEast[1]) {
                        tetrisType = "South";
                    }
                    else {
                        tetrisType = "East";
                    }

                    Vector3 randomPositionEast;
                    k = 0;
                    do {
                        //Get a random position.
                        randomPositionEast = RandomPosition(gridPositionsEast);
                        k++;
                    } while (lockedObjectsArea.checkIfAreaContainsTetris((int)randomPositionEast.x, (int)randomPositionEast.y, "East", tetrisType) && k < attempts);
                    if (k != attempts) {
                        lockedObjectsArea.addTetrisCoordinatesToArea((int)randomPositionEast.x, (int)randomPositionEast.y, "East", tetrisType);
                        Instantiate(tileInstance3, randomPositionEast, Quaternion.identity);
                    }
                    else {
                        Debug.Log("Room: " + i + " East Wall fail");
                    }


                    GameObject tileInstance4 = tetrisSouth[Random.Range(0, tetrisSouth.Length)];
                    // For the south array, entry 0 gives West, entry 1 South and any other entry
                    // East.
                    if (tileInstance4 == tetrisSouth[0]) {
                        tetrisType = "West";
                    }
                    else if (tileInstance4 == tetrisSouth[1]) {
                        tetrisType = "South";
                    }
                    else {
                        tetrisType = "East";
                    }

                    Vector3 randomPositionSouth;
                    k = 0;
                    do {
                        //Get a random position.
                        randomPositionSouth = RandomPosition(gridPositionsSouth);
                        k++;
                    } while (lockedObjectsArea.checkIfAreaContainsTetris((int)randomPositionSouth.x, (int)randomPositionSouth.y, "South", tetrisType) && k < attempts);
                    if (k != attempts) {
                        lockedObjectsArea.addTetrisCoordinatesToArea((int)randomPositionSouth.x, (int)randomPositionSouth.y, "South", tetrisType);
                        Instantiate(tileInstance4, randomPositionSouth, Quaternion.identity);
                    }
                    else {
                        Debug.Log("Room: " + i + " South Wall fail");
                    }



                }
            }
            //For loop ends
        }
    }

    /// <summary>
    /// For each eligible room, picks one enemy prefab and places between minimum and maximum copies
    /// on free interior cells, maximum included. It then adds one leader when that prefab is
    /// shooter[0] or zombie[0]. Rooms 0, 1 and the last get no enemies, though a prefab and count
    /// are drawn for them; room 0 instead gets the boss at its centre.
    /// </summary>
    void InstantiateRoomEnemies(GameObject[] enemies, int minimum, int maximum) {
        // Go through all rooms.
        for (int i = 0; i < rooms.Length; i++) {
            // Create a random number between minimum and maximum.
            int tileCount = Random.Range(minimum, maximum + 1);


            // Setup a list for each rooms for their position on the grid.
            gridPositions = new List<Vector3>();

            for (int j = rooms[i].xPos; j < rooms[i].xPos + rooms[i].roomWidth; j++) {
                for (int k = rooms[i].yPos; k < rooms[i].yPos + rooms[i].roomHeight; k++) {
                    gridPositions.Add(new Vector3(j, k, 0f));
                }
            }

            // The upper bound enemies.Length - 1 is excluded, so with five entries only indices
            // 0..3 can be drawn.
            GameObject tileInstance = enemies[Random.Range(0, enemies.Length - 1)];

            // Create a certain number of random tiles in random layout to setup the room.
            for (int j = 0; j < tileCount; j++) {

                if (i != 0 && i != 1 && i != rooms.Length - 1 && HasFreePosition(gridPositions)) { // If not first room and HD room and last room, and a cell is free
                    Vector3 randomPosition;

                    do {
                        //Get a random position.
                        randomPosition = RandomPosition(gridPositions);
                    } while (lockedObjectsArea.checkIfAreaContainsSinglePlace((int)randomPosition.x, (int)randomPosition.y));

                    lockedObjectsArea.addSinglePlaceToArea((int)randomPosition.x, (int)randomPosition.y);
                    Instantiate(tileInstance, randomPosition, Quaternion.identity);
                }
            }

            // A leader comes only when the drawn prefab is the same object as shooter[0], and it
            // takes one more free cell.
            if (tileInstance == shooter[0] && i != 0 && i != 1 && i != rooms.Length - 1 && HasFreePosition(gridPositions)) {
                Vector3 randomPosition;
                do {
                    //Get a random position.
                    randomPosition = RandomPosition(gridPositions);
                } while (lockedObjectsArea.checkIfAreaContainsSinglePlace((int)randomPosition.x, (int)randomPosition.y));

                lockedObjectsArea.addSinglePlaceToArea((int)randomPosition.x, (int)randomPosition.y);
                Instantiate(shooterLeader[0], randomPosition, Quaternion.identity);

            }
            // Same rule for zombie[0], which adds one zombieLeader[0].
            if (tileInstance == zombie[0] && i != 0 && i != 1 && i != rooms.Length - 1 && HasFreePosition(gridPositions)) {
                Vector3 randomPosition;
                do {
                    //Get a random position.
                    randomPosition = RandomPosition(gridPositions);
                } while (lockedObjectsArea.checkIfAreaContainsSinglePlace((int)randomPosition.x, (int)randomPosition.y));

                lockedObjectsArea.addSinglePlaceToArea((int)randomPosition.x, (int)randomPosition.y);
                Instantiate(zombieLeader[0], randomPosition, Quaternion.identity);

            }

            //Extra boss stuff
            GameObject box = enemies[3];
            Room roomToSpawnBoss = rooms[i];
            // Boss only in room 0, at the integer centre: xPos 40 and width 7 give x 40 + 7 / 2 =
            // 43.
            if (i == 0) {

                float spawnBoxCordX = roomToSpawnBoss.xPos + (roomToSpawnBoss.roomWidth / 2);
                float spawnBoxCordY = roomToSpawnBoss.yPos + (roomToSpawnBoss.roomHeight / 2);

                // Keeps a reference to room 0's cell list; later rooms assign new lists to
                // gridPositions, so this one is not replaced.
                bossRoomSize = gridPositions;
                Instantiate(boss[0], new Vector3(spawnBoxCordX, spawnBoxCordY, 0), Quaternion.identity);
            }
        }
    }


    /// <summary>
    /// Builds a fixed puzzle in room 1 from offsets against its origin. It lays lines of hrTile
    /// with gaps, sets chip doors into some gaps, and adds keys, special points, a lava strip and
    /// ice. The layout is drawn for the 20 by 20 size that hideRoomWidth and hideRoomHeight give by
    /// default, and nothing here is recorded in lockedObjectsArea.
    /// </summary>
    void InstantiateHideRoomSetup() {


        if (rooms.Length >= 3) {

            // Scans every room cell and instantiates hrTile wherever one of the rules below
            // matches.
            for (int i = rooms[1].xPos; i < rooms[1].xPos + rooms[1].roomWidth; i++) {
                for (int j = rooms[1].yPos; j < rooms[1].yPos + rooms[1].roomHeight; j++) {
                    // Columns at x offsets 1 and roomWidth - 2 (1 and 18 for 20), with y from 1 to
                    // roomHeight - 2.
                    if (i == rooms[1].xPos + 1 || i == rooms[1].xPos + rooms[1].roomWidth - 2) {
                        if (j >= rooms[1].yPos + 1 && j <= rooms[1].yPos + rooms[1].roomHeight - 2) {
                            //Instantiate HRTile HORIZONTAL  
                            Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                        }
                    }
                    // Rows at y offsets 1 and roomHeight - 2, leaving x offset 10 open as a gap in
                    // each.
                    if (i >= rooms[1].xPos + 1 && i <= rooms[1].xPos + rooms[1].roomWidth - 2 && i != rooms[1].xPos + 10) {
                        if (j == rooms[1].yPos + 1 || j == rooms[1].yPos + rooms[1].roomHeight - 2) {
                            //Instantiate HRTile VERTICAL
                            Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                        }
                    }

                    // Row at y offset 14 with gaps at x 2, 7, 10 and 15; chip doors later fill 7
                    // and 15, and lava fills 2.
                    if (i >= rooms[1].xPos + 1 && i <= rooms[1].xPos + rooms[1].roomWidth - 2 && i != rooms[1].xPos + 2 && i != rooms[1].xPos + 10 && i != rooms[1].xPos + 7 && i != rooms[1].xPos + 15 && j == rooms[1].yPos + 14) {
                        //Instantiate HRTile DETACHED
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }

                    // Row at y 3 for x 1..8, skipping x 2, where ice[0] is placed later.
                    if (i >= rooms[1].xPos + 1 && i <= rooms[1].xPos + 8 && i != rooms[1].xPos + 2 && j == rooms[1].yPos + 3) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }


                    // Row at y 5 from x 12 to roomWidth - 2, skipping x 15, which later holds
                    // chipsDoors[2].
                    if (i >= rooms[1].xPos + 1 + 11 && i <= rooms[1].xPos + rooms[1].roomWidth - 2 && i != rooms[1].xPos + 2 + 13 && j == rooms[1].yPos + 5) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }

                    // Columns at x 6 and 13 for y 6..roomHeight - 7 (6..13 for 20), open at y 9
                    // for the chip doors placed below.
                    if (i == rooms[1].xPos + 6 || i == rooms[1].xPos + 13) {
                        if (j >= rooms[1].yPos + 6 && j <= rooms[1].yPos + rooms[1].roomHeight - 7 && j != rooms[1].yPos + 9) {
                            Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                        }
                    }

                    // x 9 at y 1 and 3; y 2 is left for chipsDoors[3].
                    if (i == rooms[1].xPos + 9 && j >= rooms[1].yPos + 1 && j <= rooms[1].yPos + 3 && j != rooms[1].yPos + 2) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }
                    if (i == rooms[1].xPos + 11 && j >= rooms[1].yPos + 1 && j <= rooms[1].yPos + 5) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }

                    // Columns at x 9 and 11 from y 15 up to roomHeight - 2.
                    if (i == rooms[1].xPos + 9 || i == rooms[1].xPos + 11) {
                        if (j >= rooms[1].yPos + 15 && j <= rooms[1].yPos + rooms[1].roomHeight - 2) {
                            Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                        }
                    }
                    if (i >= rooms[1].xPos + 3 && i <= rooms[1].xPos + 5 && j == rooms[1].yPos + 6) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }

                    if (i >= rooms[1].xPos + 2 && i <= rooms[1].xPos + 4 && j == rooms[1].yPos + 12) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }
                    if (i >= rooms[1].xPos + 3 && i <= rooms[1].xPos + 5 && j == rooms[1].yPos + 10) {
                        Instantiate(hrTile, new Vector3(i, j, 0f), Quaternion.identity);
                    }
                }
            }

            // Fixed cells: the two extra hrTiles, chip doors set into the gaps left above, then
            // keys and special points at set offsets.
            Instantiate(hrTile, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 5, 0f), Quaternion.identity);
            Instantiate(hrTile, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 4, 0f), Quaternion.identity);
            Instantiate(chipsDoors[3], new Vector3(rooms[1].xPos + 9, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(chipsDoors[0], new Vector3(rooms[1].xPos + 15, rooms[1].yPos + 14, 0f), Quaternion.identity);
            Instantiate(chipsDoors[2], new Vector3(rooms[1].xPos + 15, rooms[1].yPos + 5, 0f), Quaternion.identity);
            Instantiate(chipsDoors[1], new Vector3(rooms[1].xPos + 6, rooms[1].yPos + 9, 0f), Quaternion.identity);
            Instantiate(chipsDoors[0], new Vector3(rooms[1].xPos + 7, rooms[1].yPos + 14, 0f), Quaternion.identity);
            Instantiate(chipsDoors[3], new Vector3(rooms[1].xPos + 13, rooms[1].yPos + 9, 0f), Quaternion.identity);
            Instantiate(chipsKeys[3], new Vector3(rooms[1].xPos + 9, rooms[1].yPos + 9, 0f), Quaternion.identity);
            Instantiate(chipsKeys[0], new Vector3(rooms[1].xPos + 16, rooms[1].yPos + 9, 0f), Quaternion.identity);
            Instantiate(chipsKeys[3], new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 9, 0f), Quaternion.identity);
            Instantiate(chipsKeys[1], new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 16, 0f), Quaternion.identity);
            Instantiate(chipsKeys[0], new Vector3(rooms[1].xPos + 16, rooms[1].yPos + 3, 0f), Quaternion.identity);
            Instantiate(chipsKeys[2], new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(chipsKeys[3], new Vector3(rooms[1].xPos + 12, rooms[1].yPos + 16, 0f), Quaternion.identity);
            Instantiate(specialPoint, new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 7, 0f), Quaternion.identity);
            Instantiate(specialPoint, new Vector3(rooms[1].xPos + 14, rooms[1].yPos + 4, 0f), Quaternion.identity);
            Instantiate(specialPoint, new Vector3(rooms[1].xPos + 14, rooms[1].yPos + 16, 0f), Quaternion.identity);


            //Deadly tetris

            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 17, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 17, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 17, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 17, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 6, rooms[1].yPos + 17, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 7, rooms[1].yPos + 17, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 8, rooms[1].yPos + 17, 0f), Quaternion.identity);


            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 16, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 8, rooms[1].yPos + 16, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 15, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 15, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 15, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 15, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 6, rooms[1].yPos + 15, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 8, rooms[1].yPos + 15, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 14, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 13, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 13, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 13, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 13, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 12, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 11, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 4, rooms[1].yPos + 11, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 11, 0f), Quaternion.identity);
            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 11, 0f), Quaternion.identity);

            Instantiate(lava, new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 10, 0f), Quaternion.identity);


            // Ice fills row y 2 at x 2, 3 and 5..8 (x 4 holds chipsKeys[2]) and column x 2 for y
            // 3..6.
            Instantiate(ice[0], new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 2, 0f), Quaternion.identity);

            Instantiate(ice[3], new Vector3(rooms[1].xPos + 3, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(ice[3], new Vector3(rooms[1].xPos + 5, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(ice[3], new Vector3(rooms[1].xPos + 6, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(ice[3], new Vector3(rooms[1].xPos + 7, rooms[1].yPos + 2, 0f), Quaternion.identity);
            Instantiate(ice[3], new Vector3(rooms[1].xPos + 8, rooms[1].yPos + 2, 0f), Quaternion.identity);


            Instantiate(ice[0], new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 3, 0f), Quaternion.identity);
            Instantiate(ice[0], new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 4, 0f), Quaternion.identity);
            Instantiate(ice[0], new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 5, 0f), Quaternion.identity);
            Instantiate(ice[0], new Vector3(rooms[1].xPos + 2, rooms[1].yPos + 6, 0f), Quaternion.identity);


        }
    }


    /// <summary>
    /// Carves a maze in the last room starting at offset (5, 5). Carved cells, knocked-through
    /// walls and the last corridor's end cell count as open, and every other cell of the room gets
    /// a mazeTile. The prize and boss key then go on open cells away from the room's edge.
    /// </summary>
    void InstantiateMazeSetup() {

        if (rooms.Length >= 3) {
            //Set maze layout
            Vector3 cell = new Vector3(corridors[corridors.Length - 1].EndPositionX, corridors[corridors.Length - 1].EndPositionY, 0f);

            // Start cell; carved cells stay two apart, so every visited cell sits an even distance
            // from it, as in (5, 5), (5, 7) and (7, 5) from the origin.
            Vector3 activeCell = new Vector3(rooms[rooms.Length - 1].xPos + 5, rooms[rooms.Length - 1].yPos + 5, 0f);

            FindNeighbours(activeCell);

            // Visited cells are added only after carving, because AddWalls reads visitedWalls and
            // needs it to hold walls alone.
            visitedWalls.AddRange(visited);
            visitedWalls.Add(cell);


            // Set walls in maze room
            for (int i = rooms[rooms.Length - 1].xPos; i < rooms[rooms.Length - 1].xPos + rooms[rooms.Length - 1].roomWidth; i++) {
                for (int j = rooms[rooms.Length - 1].yPos; j < rooms[rooms.Length - 1].yPos + rooms[rooms.Length - 1].roomHeight; j++) {
                    activeCell = new Vector3(i, j, 0f);
                    if (!visitedWalls.Contains(activeCell)) {
                        Instantiate(mazeTile, activeCell, Quaternion.identity);
                    }

                }
            }


            //Set special objects

            for (int i = rooms[rooms.Length - 1].xPos + 1; i < rooms[rooms.Length - 1].xPos + rooms[rooms.Length - 1].roomWidth - 1; i++) {
                for (int j = rooms[rooms.Length - 1].yPos + 1; j < rooms[rooms.Length - 1].yPos + rooms[rooms.Length - 1].roomHeight - 1; j++) {
                    activeCell = new Vector3(i, j, 0f);
                    if (visitedWalls.Contains(activeCell)) {
                        mazeObjectsTiles.Add(activeCell);
                    }

                }
            }

            // RandomPosition does not remove the cell it returns, so the prize's cell is taken out
            // before the boss key is drawn.
            Vector3 mazePrizePosition = RandomPosition(mazeObjectsTiles);
            Instantiate(mazePrize, mazePrizePosition, Quaternion.identity);
            mazeObjectsTiles.Remove(mazePrizePosition);

            Vector3 mazeBossKeyPosition = RandomPosition(mazeObjectsTiles);
            Instantiate(bossKey, mazeBossKeyPosition, Quaternion.identity);
        }
    }

    /// <summary>
    /// Carves the maze by the randomized Prim's method. The start cell is marked visited and its
    /// four neighbours become candidate walls. Each pass takes a random wall and finds the visited
    /// cell beside it; if the cell beyond the wall is unvisited, the wall is opened, that cell is
    /// visited and its walls are added. The loop ends when the wall list is empty. If the start
    /// cell is not at least one cell inside every room edge, as in a room under 7 wide or high,
    /// AddWalls adds nothing and nothing is carved.
    /// </summary>
    void FindNeighbours(Vector3 activeCell) {
        visited.Add(activeCell);
        AddWalls(activeCell);

        while (walls.Count > 0) {
            // Every wall in the list was added beside a visited cell, so the search below always
            // replaces this default.
            Vector3 nCell = activeCell;
            // activeCell never changes inside the loop, so this test gives the same result on
            // every pass.
            if (activeCell.x >= rooms[rooms.Length - 1].xPos &&
                activeCell.x <= rooms[rooms.Length - 1].xPos + rooms[rooms.Length - 1].roomWidth - 1 &&
                activeCell.y >= rooms[rooms.Length - 1].yPos &&
                activeCell.y <= rooms[rooms.Length - 1].yPos + rooms[rooms.Length - 1].roomHeight - 1
                ) {
                int randomIndex = UnityEngine.Random.Range(0, walls.Count);
                Vector3 randomWall = walls[randomIndex];
                // A wall outside the room is dropped without carving.
                if (randomWall.x >= rooms[rooms.Length - 1].xPos &&
                    randomWall.x <= rooms[rooms.Length - 1].xPos + rooms[rooms.Length - 1].roomWidth - 1 &&
                    randomWall.y >= rooms[rooms.Length - 1].yPos &&
                    randomWall.y <= rooms[rooms.Length - 1].yPos + rooms[rooms.Length - 1].roomHeight - 1
                    ) {
                    // The four checks do not use i, so the loop gives the same result as one pass:
                    // nCell is the last visited neighbour found in the order up, down, right,
                    // left.
                    for (int i = 0; i < visited.Count; i++) {
                        Vector3 checkUp = randomWall;
                        checkUp.y += 1;
                        if (visited.Contains(checkUp)) {
                            nCell = checkUp;
                        }
                        Vector3 checkDown = randomWall;
                        checkDown.y -= 1;
                        if (visited.Contains(checkDown)) {
                            nCell = checkDown;
                        }
                        Vector3 checkRight = randomWall;
                        checkRight.x += 1;
                        if (visited.Contains(checkRight)) {
                            nCell = checkRight;
                        }
                        Vector3 checkLeft = randomWall;
                        checkLeft.x -= 1;
                        if (visited.Contains(checkLeft)) {
                            nCell = checkLeft;
                        }
                    }

                    // The wall's side relative to nCell picks the direction, and oppositeOfWall is
                    // the cell across the wall: nCell (15, 15) and wall (15, 16) give (15, 17).
                    if (randomWall.y > nCell.y) {
                        Vector3 oppositeOfWall = nCell;
                        oppositeOfWall.y += 2;
                        // If that cell is already visited, for example when the same wall was
                        // listed twice, nothing is carved and the wall is only removed.
                        if (!visited.Contains(oppositeOfWall)) {
                            visitedWalls.Add(randomWall);
                            visited.Add(oppositeOfWall);
                            nCell = oppositeOfWall;
                            AddWalls(nCell);
                        }
                    }
                    else if (randomWall.y < nCell.y) {
                        Vector3 oppositeOfWall = nCell;
                        oppositeOfWall.y -= 2;
                        if (!visited.Contains(oppositeOfWall)) {
                            visitedWalls.Add(randomWall);
                            visited.Add(oppositeOfWall);
                            nCell = oppositeOfWall;
                            AddWalls(nCell);
                        }
                    }
                    else if (randomWall.x > nCell.x) {
                        Vector3 oppositeOfWall = nCell;
                        oppositeOfWall.x += 2;
                        if (!visited.Contains(oppositeOfWall)) {
                            visitedWalls.Add(randomWall);
                            visited.Add(oppositeOfWall);
                            nCell = oppositeOfWall;
                            AddWalls(nCell);
                        }
                    }
                    else {
                        Vector3 oppositeOfWall = nCell;
                        oppositeOfWall.x -= 2;
                        if (!visited.Contains(oppositeOfWall)) {
                            visitedWalls.Add(randomWall);
                            visited.Add(oppositeOfWall);
                            nCell = oppositeOfWall;
                            AddWalls(nCell);
                        }
                    }
                }
                // Each pass removes one wall, and new walls only follow a newly visited cell; the
                // room has finitely many cells, so the list empties.
                walls.RemoveAt(randomIndex);
            }
        }
    }

    /// <summary>
    /// Adds a cell's four orthogonal neighbours as candidate walls, but only for cells at least one
    /// cell inside every room edge and only for neighbours not already opened. The walls list
    /// itself is not checked, so a wall between two visited cells can be listed twice.
    /// </summary>
    void AddWalls(Vector3 cell) {

        if (
                cell.x >= rooms[rooms.Length - 1].xPos + 1 &&
                cell.x <= rooms[rooms.Length - 1].xPos + rooms[rooms.Length - 1].roomWidth - 2 &&
                cell.y >= rooms[rooms.Length - 1].yPos + 1 &&
                cell.y <= rooms[rooms.Length - 1].yPos + rooms[rooms.Length - 1].roomHeight - 2
                ) {
            Vector3 wallN = new Vector3(
                cell.x,
                cell.y + 1,
                cell.z
                );
            if (!visitedWalls.Contains(wallN)) {
                walls.Add(wallN);
            }
            Vector3 wallS = new Vector3(
                cell.x,
                cell.y - 1,
                cell.z
                );
            if (!visitedWalls.Contains(wallS)) {
                walls.Add(wallS);
            }
            Vector3 wallW = new Vector3(
                cell.x - 1,
                cell.y,
                cell.z
                );
            if (!visitedWalls.Contains(wallW)) {
                walls.Add(wallW);
            }
            Vector3 wallE = new Vector3(
                cell.x + 1,
                cell.y,
                cell.z
                );
            if (!visitedWalls.Contains(wallE)) {
                walls.Add(wallE);
            }
        }
    }



    //Choose a random position
    Vector3 RandomPosition(List<Vector3> gridPositions) {
        // Create a random index between zero and one less than the number of items in the list.
        int randomIndex = UnityEngine.Random.Range(0, gridPositions.Count);

        // Retrieve the item in the list at the random index.
        Vector3 randomPosition = gridPositions[randomIndex];

        // Return it.
        return randomPosition;
    }

    // Whether a cell of the list is still free, so that drawing until a free one turns up ends.
    bool HasFreePosition(List<Vector3> gridPositions) {
        // Exists stops at the first unlocked cell; an empty list gives false, so callers skip
        // placement.
        return gridPositions.Exists(p => !lockedObjectsArea.checkIfAreaContainsSinglePlace((int)p.x, (int)p.y));
    }


    /// <summary>
    /// Same mapping as the west-side block in InstantiateRoomSetupExtension: entry 0 gives North,
    /// entry 1 West and any other entry South.
    /// </summary>
    string checkTetrisType(GameObject tileChoice, GameObject[] tileArray) {
        string tetrisType;
        if (tileChoice == tileArray[0]) {
            tetrisType = "North";
        }
        else if (tileChoice == tileArray[1]) {
            tetrisType = "West";
        }
        else {
            tetrisType = "South";
        }
        return tetrisType;

    }




}
