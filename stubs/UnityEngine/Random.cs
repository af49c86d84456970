// Stand-in for Unity's engine (UnityEngine.Random): plain; one generator, seeded 0 (EngineHost.Reset reseeds).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(0);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            float t = (float)(generator.Next(0, 16777217) / 16777216.0);
            return min + (max - min) * t;
        }

        /// <summary>An int from min (included) to max (excluded); min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        internal static void Reseed(int seed)
        {
            generator = new System.Random(seed);
        }
    }
}
