// Stand-in for Unity's Random: not Unity itself. A xorshift generator with Unity's ranges: the int
// max is excluded, the float max included, and Range(a, a) is a.
namespace UnityEngine
{
    public static class Random
    {
        private static uint s0, s1, s2, s3;

        static Random()
        {
            InitState(System.Environment.TickCount);
        }

        public static void InitState(int seed)
        {
            uint s = (uint)seed;
            s0 = s;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        private static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return minInclusive + (int)(Next() % (uint)(maxExclusive - minInclusive));
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = (Next() & 0x7FFFFF) / (float)0x7FFFFF;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}
