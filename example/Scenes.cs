using UnityEngine;
using UnityEngine.UI;
using static Parts;

/// <summary>
/// The scenes, built in code the way Unity's scene files would hold them.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        ResetPrefabs();
        switch (name)
        {
            case "StartScene":
                StartScene();
                break;
            case "MainScene":
                MainScene();
                break;
            case "Rooms":
                Rooms();
                break;
        }
        // Any other scene, such as Specialities, has no script in this code and loads empty.
    }

    private static void StartScene()
    {
        Make("MusicManager").AddComponent<MusicManager>();
        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        InstructionManager[] panels = new InstructionManager[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject panel = Make("Instruction" + (i + 1));
            Label("InstructionText", panel, "Instructions " + (i + 1) + "/3");
            panels[i] = panel.AddComponent<InstructionManager>();
        }
        panels[0].instruction1or2 = panels[1].gameObject;
        panels[0].instruction2or3 = panels[1].gameObject;
        panels[1].instruction1or2 = panels[0].gameObject;
        panels[1].instruction2or3 = panels[2].gameObject;
        panels[2].instruction1or2 = panels[1].gameObject;
        panels[2].instruction2or3 = panels[1].gameObject;
        panels[1].gameObject.SetActive(false);
        panels[2].gameObject.SetActive(false);

        GameObject music = Make("MusicToggle");
        music.AddComponent<Toggle>();
        music.AddComponent<ToggleMusic>().startValue = true;
        GameObject sounds = Make("SoundsToggle");
        sounds.AddComponent<Toggle>();
        sounds.AddComponent<ToggleSounds>().startValue = true;
        GameObject mouse = Make("MouseShootingToggle");
        mouse.AddComponent<Toggle>();
        mouse.AddComponent<ToggleShooting>().startValue = false;
        GameObject keyboard = Make("KeyboardShootingToggle");
        keyboard.AddComponent<Toggle>();
        keyboard.AddComponent<ToggleShooting>().startValue = true;
    }

    private static void Rooms()
    {
        MusicManager music = Make("MusicManager").AddComponent<MusicManager>();
        GameObject coin = Prefab("Coin", "Coin", true);
        GameObject heart = Prefab("Heart", "Heart", true);
        GameObject gm = Make("GameManager", "GameController");
        BoardManager board = gm.AddComponent<BoardManager>();
        GameManager gameManager = gm.AddComponent<GameManager>();
        gameManager.boardScript = board;
        gameManager.cursorTexture = new Texture2D(64, 64);
        board.floorTiles = Many(Prefab("Floor"));
        board.wallTiles = Many(Prefab("Wall", "Wall", false));
        board.keyTiles = Many(Prefab("KeyBlue", "KeyBlue", true), Prefab("KeyGreen", "KeyGreen", true));
        board.outerWallTiles = Many(Prefab("OuterWall", "Wall", false));
        board.mazeTiles = Many(Prefab("MazeWall", "Wall", false));
        board.rigthExit = Prefab("RightExit", "EastExit", true);
        board.leftExit = Prefab("LeftExit", "LeftExit", true);
        board.lockedRightExit = Prefab("LockedRightExit", "LockedEastExit", false);
        board.zombie = Many(Zombie("Zombie", "Enemy", coin, heart));
        board.zombieLeader = Many(Zombie("ZombieLeader", "EnemyLeader", coin, heart));
        board.hideRoomDoor = Prefab("HideRoomDoor", "Untagged", false);
        Player player = Player(gameManager, music);
        player.transform.position = new Vector3(5f, 10f, 0f);

        GameObject menu = Make("MenuManager");
        GameObject canvas = Make("MenuCanvas", "Untagged", menu);
        menu.AddComponent<MenuManager>().menuCanvas = canvas;
    }

    private static void MainScene()
    {
        MusicManager music = Make("MusicManager").AddComponent<MusicManager>();
        GameObject gm = Make("GameManager", "GameController");
        GameManager gameManager = gm.AddComponent<GameManager>();
        BoardCreator board = gm.AddComponent<BoardCreator>();
        MutagenManager mutagens = gm.AddComponent<MutagenManager>();
        gameManager.cursorTexture = new Texture2D(64, 64);

        Mutagen blue = WorldMutagen("MutagenB", "Blue Mutagen", 0, 50, -2);
        Mutagen green = WorldMutagen("MutagenG", "Green Mutagen", 1, -20, 2);
        Mutagen red = WorldMutagen("MutagenR", "Red Mutagen", 2, -30, 5);
        Player player = Player(gameManager, music);
        Set(mutagens, "player", player);
        GameObject explosion = Prefab("Explosion");
        GameObject rocket = Body(Prefab("Rocket", "Untagged", true, 0.5f));
        rocket.AddComponent<HommingMissile>().explosionEffect = explosion;
        mutagens.rocket = rocket;

        Board(board, player, blue, green, red, explosion);

        GameObject minimap = Make("MiniMapCamera");
        minimap.AddComponent<Camera>().orthographicSize = 30f;
        MiniMap follow = minimap.AddComponent<MiniMap>();
        follow.player = player.transform;
        follow.offset = new Vector3(0f, 0f, -10f);

        GameObject hud = GameObject.Find("HUD");
        Image face = Picture("Face", "Untagged", hud);
        playerFaceCotroller faces = face.gameObject.AddComponent<playerFaceCotroller>();
        faces.player = player;
        faces.face = face.gameObject;
        faces.myImage = face;
        Sprite[] colours = Blanks("mutagenIcon", 3);
        for (int i = 1; i <= 2; i++)
        {
            MutagenUI slot = Picture("MutagenSlot" + i, "Untagged", hud).gameObject.AddComponent<MutagenUI>();
            slot.gameManager = gameManager;
            slot.sprites = colours;
            slot.numberOfMutagen = i;
        }
        Image timer = Picture("SpecialActionTimer", "SpecialActionTimer", hud);
        timer.gameObject.AddComponent<SpecialActionTimeUI>().skillName = Label("SkillName", hud);
        Picture("SpecialActionCD", "SpecialActionCDUI", hud).gameObject.AddComponent<SPecialActionCDUI>();
        Picture("SpecialAction", "SpecialActionUI", hud).gameObject.AddComponent<SpecialActionUI>().sprites = Blanks("skill", 6);
        Label("MutagenText", Picture("MutagenImage", "Untagged", hud).gameObject);
        GameObject bossBar = Picture("HealthBarEnemy", "Untagged", hud).gameObject;
        Stat bossHealth = Picture("BossHealth", "Untagged", bossBar).gameObject.AddComponent<Stat>();
        Set(bossHealth, "statValue", Label("BossHealthText", bossBar));
        Set(bossHealth, "lerpSpeed", 5f);

        Menus(player, blue, green, red);
    }

    private static Mutagen WorldMutagen(string name, string mutagenName, int speed, int health, int damage)
    {
        GameObject go = Make(name, "Mutagen");
        go.AddComponent<SpriteRenderer>().sprite = Blank(name);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        Mutagen mutagen = go.AddComponent<Mutagen>();
        Set(mutagen, "nameOfMutagen", mutagenName);
        Set(mutagen, "speed", speed);
        Set(mutagen, "health", health);
        Set(mutagen, "damage", damage);
        return mutagen;
    }

    /// <summary>
    /// BoardCreator's inspector: a 300 x 300 tile board with rooms laid out in its 200 x 200 corner,
    /// rooms 20 to 22 tiles wide and tall, and every prefab array filled.
    /// </summary>
    private static void Board(BoardCreator board, Player player, Mutagen blue, Mutagen green, Mutagen red, GameObject explosion)
    {
        board.columns = 300;
        board.rows = 300;
        board.roomWidth = new IntRange(20, 23);
        board.roomHeight = new IntRange(20, 23);
        board.player = player;
        board.mutagenBlue = blue.gameObject;
        board.mutagenGreen = green.gameObject;
        board.mutagenRed = red.gameObject;

        GameObject coin = Prefab("Coin", "Coin", true);
        GameObject heart = Prefab("Heart", "Heart", true);
        board.floorTiles = Many(Prefab("Floor"));
        board.wallTiles = Many(Wall("Wall"));
        board.outerWallTiles = Many(Wall("OuterWall"));
        board.corridorTiles = Many(Prefab("CorridorFloor"));
        board.doorTilesNorth = Many(Prefab("DoorNorth", "NorthExit", true));
        board.doorTilesSouth = Many(Prefab("DoorSouth", "SouthExit", true));
        board.doorTilesEast = Many(Prefab("DoorEast", "EastExit", true));
        board.doorTilesWest = Many(Prefab("DoorWest", "WestExit", true));
        board.lockedDoorNorth = Many(Prefab("LockedDoorNorth", "LockedNorthExit", false));
        board.lockedDoorSouth = Many(Prefab("LockedDoorSouth", "LockedSouthExit", false));
        board.lockedDoorEast = Many(Prefab("LockedDoorEast", "LockedEastExit", false));
        board.lockedDoorWest = Many(Prefab("LockedDoorWest", "LockedWestExit", false));
        board.chestTiles = Many(Prefab("Chest", "CollisionObject", false));
        board.westTetrisTiles = Many(Wall("WestPieceNorth"), Wall("WestPieceWest"), Wall("WestPieceSouth"));
        board.northTetrisTiles = Many(Wall("NorthPieceNorth"), Wall("NorthPieceWest"), Wall("NorthPieceEast"));
        board.eastTetrisTiles = Many(Wall("EastPieceNorth"), Wall("EastPieceSouth"), Wall("EastPieceEast"));
        board.southTetrisTiles = Many(Wall("SouthPieceWest"), Wall("SouthPieceSouth"), Wall("SouthPieceEast"));

        GameObject zombie = Zombie("Zombie", "Enemy", coin, heart);
        board.zombie = Many(zombie);
        board.zombieLeader = Many(Zombie("ZombieLeader", "EnemyLeader", coin, heart));
        GameObject shooter = Shooter("Cowboy", "Enemy", coin, heart);
        board.shooter = Many(shooter);
        board.shooterLeader = Many(Shooter("CowboyLeader", "EnemyLeader", coin, heart));
        GameObject bomber = Body(Prefab("Bomber", "Enemy", false, 1f));
        bomber.AddComponent<Animator>();
        EnemyStat bomberStat = bomber.AddComponent<EnemyStat>();
        bomberStat.enemyHealth = 20f;
        EnemyBomber bombs = bomber.AddComponent<EnemyBomber>();
        bombs.explosionEffect = explosion;
        bombs.coin = coin;
        bombs.heart = heart;
        bomber.AddComponent<EnemyBomberCollider>();
        board.bomber = Many(bomber);

        GameObject boss = Body(Prefab("Boss", "Enemy", false, 2f));
        boss.AddComponent<EnemyStat>();
        Boss bossScript = boss.AddComponent<Boss>();
        boss.AddComponent<BossCollider>();
        // The boss rocket's Bullet is disabled: Boss sets its Direction, BossRocketFlight steers it.
        GameObject rocket = Body(Prefab("BossRocket", "Untagged", true, 0.5f));
        rocket.AddComponent<BossRocketFlight>().explosionEffect = explosion;
        rocket.AddComponent<Bullet>().enabled = false;
        bossScript.rocket = rocket;
        GameObject elf = Body(Prefab("Elf", "Enemy", false, 1f));
        elf.AddComponent<EnemyStat>();
        elf.AddComponent<EnemyElf>().circle = Prefab("Circle");
        elf.AddComponent<EnemyElfCollider>();
        bossScript.enemyElf = elf;
        board.boss = Many(boss);
        board.enemies = Many(zombie, shooter, bomber, boss);

        board.hrTile = Wall("HideRoomWall");
        board.mazeTile = Wall("MazeWall");
        string[] colours = { "Blue", "Green", "Orange", "Yellow" };
        board.chipsDoors = new GameObject[4];
        board.chipsKeys = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            board.chipsDoors[i] = Prefab("Lock" + colours[i], "Lock" + colours[i], false);
            board.chipsKeys[i] = Prefab("Key" + colours[i], "Key" + colours[i], true);
        }
        board.specialPoint = Prefab("SpecialPoint", "SpecialPoint", true);
        board.mazePrize = Prefab("MazePrize", "MazePrize", true);
        board.lava = Prefab("Lava", "Lava", true);
        board.lava.layer = LayerMask.NameToLayer("Lava");
        board.ice = Many(Prefab("IceUp", "IceUp", true), Prefab("IceDown", "IceDown", true), Prefab("IceLeft", "IceLeft", true), Prefab("IceRight", "IceRight", true));
        board.bossKey = Prefab("BossKey", "KeyBoss", true);
        board.portals = Many(Prefab("Portal", "Portal", true));
    }

    private static GameObject Wall(string name)
    {
        GameObject wall = Prefab(name, "Wall", false);
        wall.AddComponent<WallCollider>();
        return wall;
    }

    private static GameObject Shooter(string name, string tag, GameObject coin, GameObject heart)
    {
        GameObject go = Body(Prefab(name, tag, false, 1.2f));
        EnemyStat stat = go.AddComponent<EnemyStat>();
        stat.enemyMoveSpeed = 2f;
        stat.enemyHealth = 40f;
        EnemyShooter shooter = go.AddComponent<EnemyShooter>();
        go.AddComponent<EnemyShooterCollider>();
        shooter.bullet = Bullet("EnemyBullet", "EnemyBullet", 5, 6, 0f);
        shooter.redBullet = Bullet("RedBullet", "EnemyBullet", 8, 6, 0f);
        shooter.pinkBullet = Bullet("PinkBullet", "EnemyBullet", 6, 6, 0f);
        shooter.yellowBullet = Bullet("YellowBullet", "EnemyBullet", 7, 6, 0f);
        shooter.shooter = Blank("shooter");
        shooter.shooterGotDMG = Blank("shooterHit");
        shooter.angryEnemySprite = Blank("shooterAngry");
        shooter.angryShooterGotDMG = Blank("shooterAngryHit");
        shooter.coin = coin;
        shooter.heart = heart;
        go.GetComponent<SpriteRenderer>().sprite = shooter.shooter;
        return go;
    }

    /// <summary>
    /// MutagensMenu with its canvases, the Inventory with its slots, and the speciality bars.
    /// </summary>
    private static void Menus(Player player, Mutagen blue, Mutagen green, Mutagen red)
    {
        GameObject menus = Make("Menus");
        MutagensMenu menu = Make("MutagensMenu", "Untagged", menus).AddComponent<MutagensMenu>();
        menu.player = player;

        GameObject inventoryCanvas = Make("MutagensMenuCanvas", "Untagged", menus);
        GameObject slots = Make("Slots", "Untagged", inventoryCanvas);
        GameObject collected = Make("ActualMutagens", "Untagged", inventoryCanvas);
        for (int i = 0; i < 2; i++)
        {
            Make("Slot" + i, "Untagged", slots).AddComponent<Slot>();
            Make("Collected" + i, "Untagged", collected).AddComponent<Slot>();
        }
        Inventory inventory = inventoryCanvas.AddComponent<Inventory>();
        Set(inventory, "slots", slots.transform);
        Set(inventory, "inventoryText", Label("InventoryText", inventoryCanvas));
        Set(inventory, "actualMutagens", collected.transform);
        Set(inventory, "player", player);
        Set(inventory, "mutagens", Many(Item("BlueMutagen"), Item("GreenMutagen"), Item("RedMutagen")));
        Set(inventory, "AllAvaibleMutagens", new Mutagen[] { blue, green, red });
        menu.mutagensMenuCanvas = inventoryCanvas;

        menu.normalMenuCanvas = Make("PauseCanvas", "Untagged", menus);
        GameObject died = Make("DiedCanvas", "Untagged", menus);
        GameObject diedImage = Make("DiedImage", "Untagged", died);
        Label("DiedText", diedImage);
        Label("CText", diedImage);
        menu.continueGameIfDiedMenuCanvas = died;
        menu.deadBossmenuCanvas = Make("DeadBossCanvas", "Untagged", menus);
        Label("DeadBossText", menu.deadBossmenuCanvas, "The boss is dead");
        menu.allEnemiesDeadMenuCanvas = Make("AllEnemiesDeadCanvas", "Untagged", menus);
        Label("AllEnemiesDeadText", menu.allEnemiesDeadMenuCanvas, "Fewer than 6 enemies left");
        GameObject portal = Make("PortalCanvas", "Untagged", menus);
        Label("TeleportDecisionText", Make("PortalImage", "Untagged", portal));
        menu.portalCanvas = portal;
        menu.map = Make("MapCanvas", "Untagged", menus);
        Label("MapText", menu.map, "Map");

        GameObject speciality = Make("SpecialityCanvas", "Untagged", menus);
        for (int i = 0; i < 6; i++)
        {
            Picture("Speciality" + i, "Untagged", speciality);
            Picture("SpecBar" + i, "Untagged", speciality);
            Picture("SpecBarC" + i, "Untagged", speciality);
        }
        menu.specialityCanvas = speciality;
        foreach (GameObject hidden in new[] { inventoryCanvas, menu.normalMenuCanvas, menu.deadBossmenuCanvas, menu.allEnemiesDeadMenuCanvas, menu.map, speciality })
        {
            hidden.SetActive(false);
        }
    }
}
