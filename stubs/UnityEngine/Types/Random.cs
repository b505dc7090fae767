// Stand-in engine (not Unity): UnityEngine.Random, one seeded System.Random so every run draws the same numbers.
namespace UnityEngine
{
    public static class Random
    {
        public const int DefaultSeed = 12345;

        static System.Random rng = new System.Random(DefaultSeed);

        /// Re-seeds the generator: the same seed draws the same numbers again.
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// 0..1 inclusive.
        public static float value { get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }

        /// min..max inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// min..max-1; min when max equals min; when max is below min, max+1..min.
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return min - rng.Next(0, min - max);
        }
    }
}
