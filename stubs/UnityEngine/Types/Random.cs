// Stand-in engine (not Unity): UnityEngine.Random, one System.Random, seeded differently at each start as the engine's is;
// InitState gives a fixed seed to code that wants the same numbers again.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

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
