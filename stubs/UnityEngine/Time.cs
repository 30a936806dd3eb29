// Stand-in for Unity's Time: not Unity itself. A fixed frame of 1/60 s; deltaTime and time are
// scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float frame = 1f / 60f;

        public static float timeScale = 1f;

        public static float time { get; internal set; }

        public static float deltaTime { get { return frame * timeScale; } }
    }
}
