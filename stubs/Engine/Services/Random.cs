// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
    /// <summary>
    /// Draws from System.Random, so a seed gives other sequences than Unity's.
    /// </summary>
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = generator.Next(0, 1 << 24) / (double)((1 << 24) - 1);
            return (float)(minInclusive + (maxInclusive - minInclusive) * t);
        }

        internal static void Clear()
        {
            generator = new System.Random();
        }
    }
}
