// Stand-in for Gamelogic Extensions' CollectionExtensions: random picks and shuffles.
using System.Collections.Generic;

namespace Gamelogic.Extensions.Algorithms
{
    public static class CollectionExtensions
    {
        public static T RandomItem<T>(this IEnumerable<T> source)
        {
            return GLRandom.Choose(source as IList<T> ?? new List<T>(source));
        }

        /// <summary>sampleCount different items (all of them when there are fewer), in random order.</summary>
        public static IEnumerable<T> SampleRandom<T>(this IEnumerable<T> source, int sampleCount)
        {
            var list = new List<T>(source);
            list.Shuffle();
            return list.GetRange(0, System.Math.Min(sampleCount, list.Count));
        }

        public static bool IsEmpty<T>(this ICollection<T> collection)
        {
            return collection.Count == 0;
        }

        /// <summary>Shuffles the list in place.</summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = GLRandom.Range(i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}
