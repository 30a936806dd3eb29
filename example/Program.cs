using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part. It loads a scene, runs frames and reads typed commands from
/// standard input until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "StartScene", args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : (int?)null);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Execute(line));
        }
    }

    public static void Start(string scene, int? seed)
    {
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        EngineLoop.sceneBuilder = Scenes.Build;
        EngineLoop.LoadScene(scene);
    }

    /// <summary>
    /// Runs one command and returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        if (int.TryParse(words[0], out int frames))
        {
            KeyCode[] keys = new KeyCode[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                if (!Enum.TryParse(words[i], out keys[i - 1]))
                {
                    return "unknown key: " + words[i] + "\n";
                }
            }
            for (int i = 0; i < frames && !Application.quit; i++)
            {
                EngineLoop.Frame(keys);
            }
            return Status() + "\n";
        }
        switch (words[0])
        {
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
                return "";
            case "click":
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    return "no active object " + words[1] + "\n";
                }
                target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                return "";
            case "load":
                EngineLoop.LoadScene(words[1]);
                return "";
            case "look":
                return Look();
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    private static string Status()
    {
        StringBuilder s = new StringBuilder();
        s.Append("frame ").Append(EngineLoop.frameCount).Append(" scene ").Append(EngineLoop.sceneName);
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        if (player != null)
        {
            Vector3 p = player.transform.position;
            s.AppendFormat(CultureInfo.InvariantCulture, " player ({0:F2}, {1:F2}) health {2} level {3} coins {4}", p.x, p.y,
                player.health.MyCurrentValue, typeof(Level).GetField("currentLvl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player.lvl), player.coinsNumber);
        }
        return s.ToString();
    }

    private static string Look()
    {
        StringBuilder s = new StringBuilder();
        s.Append("scene ").Append(EngineLoop.sceneName).Append(" frame ").Append(EngineLoop.frameCount).Append('\n');
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.enabled && text.text.Length > 0)
            {
                s.Append("text ").Append(text.name).Append(": ").Append(text.text.Replace("\n", " / ")).Append('\n');
            }
        }
        Camera camera = Camera.main;
        if (camera != null)
        {
            Vector3 c = camera.transform.position;
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            {
                Vector3 p = r.transform.position;
                if (r.enabled && Math.Abs(p.x - c.x) <= halfWidth + 0.5f && Math.Abs(p.y - c.y) <= halfHeight + 0.5f)
                {
                    s.AppendFormat(CultureInfo.InvariantCulture, "{0} [{1}] ({2:F2}, {3:F2})\n", r.name, r.tag, p.x, p.y);
                }
            }
        }
        return s.ToString();
    }
}
