// Stand-in for Unity's Random: a seeded generator, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        internal const int DefaultSeed = 12345;
        private static System.Random s_Random = new System.Random(DefaultSeed);

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        /// <summary>A float in [0, 1].</summary>
        public static float value { get { return (float)s_Random.NextDouble(); } }

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)s_Random.NextDouble(); }

        /// <summary>An int in [min, max), or min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }
}
