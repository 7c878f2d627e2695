// Stand-in for the game engine's API (UnityEngine), headless.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Host-facing: makes the sequence repeatable.
        internal static void HostSeed(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value { get { return (float)rng.NextDouble(); } }

        // min inclusive, max exclusive (returns min when max <= min)
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // min and max inclusive
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
        }
    }
}
