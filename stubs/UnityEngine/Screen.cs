// Stand-in for Unity's Screen, Cursor, GUI and Application: not Unity itself. The screen is a fixed
// 1024 x 768; GUI keeps what was drawn this frame; Quit ends the host's loop.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class GUI
    {
        internal static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
        }
    }

    public static class Application
    {
        internal static bool quit;

        // The stand-in numbers only the scene that is loaded.
        public static int loadedLevel { get { return 0; } }

        public static void Quit()
        {
            quit = true;
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
