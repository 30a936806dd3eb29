using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a host scene from a clean start and runs its frames; the scene and PlayerPrefs are global,
/// so tests run one at a time.
/// </summary>
public static class Scene
{
    public static void Load(string name, int seed = 1, bool keyboardShooting = true)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        GameManager.pause = false;
        EngineLoop.exceptions.Clear();
        Application.quit = false;
        PlayerPrefs.SetString("moveUp", "W");
        PlayerPrefs.SetString("moveDown", "S");
        PlayerPrefs.SetString("moveLeft", "A");
        PlayerPrefs.SetString("moveRight", "D");
        PlayerPrefs.SetString("shootUp", "UpArrow");
        PlayerPrefs.SetString("shootDown", "DownArrow");
        PlayerPrefs.SetString("shootLeft", "LeftArrow");
        PlayerPrefs.SetString("shootRight", "RightArrow");
        PlayerPrefs.SetString("mouseShooting", keyboardShooting ? "false" : "true");
        Program.Start(name, seed);
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Frame(keys);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given number; says whether it held.
    /// </summary>
    public static bool RunUntil(System.Func<bool> condition, int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames && !condition(); i++)
        {
            EngineLoop.Frame(keys);
        }
        return condition();
    }

    public static Player Player { get { return Object.FindObjectOfType<Player>(); } }

    /// <summary>
    /// An empty part of the board, far from the rooms and their enemies.
    /// </summary>
    public static readonly Vector3 Empty = new Vector3(250f, 250f, 0f);

    /// <summary>
    /// Loads MainScene, runs its first frame, and moves the player to the empty spot.
    /// </summary>
    public static Player Dungeon(int seed = 1, bool keyboardShooting = true)
    {
        Load("MainScene", seed, keyboardShooting);
        Run(1);
        Player.transform.position = Empty;
        Run(1);
        return Player;
    }

    /// <summary>
    /// The MusicManager's source for the named clip.
    /// </summary>
    public static AudioSource Sound(string clip)
    {
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            if (source.clip != null && source.clip.name == clip)
            {
                return source;
            }
        }
        return null;
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static T Get<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// A bullet of that prefab at a position, with the player as its creator.
    /// </summary>
    public static Bullet Bullet(string prefab, Vector3 position)
    {
        Bullet bullet = Spawn(prefab, position).GetComponent<Bullet>();
        bullet.creator = Player.gameObject;
        return bullet;
    }

    /// <summary>
    /// Puts a copy of a prefab (found by name among the objects the scene made) at a position.
    /// </summary>
    public static GameObject Spawn(string prefab, Vector3 position)
    {
        foreach (Transform t in Prefabs())
        {
            if (t.name == prefab)
            {
                return Object.Instantiate(t.gameObject, position, Quaternion.identity);
            }
        }
        throw new System.ArgumentException(prefab);
    }

    private static Transform Prefabs()
    {
        return Named("Prefabs").transform;
    }

    /// <summary>
    /// The first object of that name in the scene, active or not.
    /// </summary>
    public static GameObject Named(string name)
    {
        foreach (GameObject go in EngineLoop.Objects())
        {
            if (go.name == name)
            {
                return go;
            }
        }
        return null;
    }
}
