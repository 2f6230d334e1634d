// Stand-in for Gamelogic Extensions' GLRandom: random draws from the engine's seeded Random.
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Gamelogic.Extensions
{
    public static class GLRandom
    {
        /// <summary>True with the given probability.</summary>
        public static bool Bool(float probability)
        {
            return Random.value < probability;
        }

        /// <summary>A float in [range.min, range.max].</summary>
        public static float Range(MinMaxFloat range)
        {
            return Random.Range(range.min, range.max);
        }

        /// <summary>An int in [0, max).</summary>
        public static int Range(int max)
        {
            return Random.Range(0, max);
        }

        /// <summary>An int in [min, max).</summary>
        public static int Range(int min, int max)
        {
            return Random.Range(min, max);
        }

        public static T Choose<T>(IList<T> list)
        {
            return list[Range(list.Count)];
        }
    }
}
