// Stand-in for Unity's asset types (Texture, Texture2D, Sprite, AudioClip): not Unity itself. Art and
// sound are not rendered or played; the objects only stand for them.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class AudioClip : Object
    {
    }
}
