// Stand-in for Gamelogic Extensions' Generator: builds and combines endless generators.
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Gamelogic.Extensions.Algorithms
{
    /// <summary>
    /// Every generator here wraps a closure in FuncGenerator, so Count, RepeatEach and the rest
    /// keep their state in captured variables and advance it only when Next is called, drawing from
    /// any inner generator lazily. FrequencyRandomInt scales Random.value by the summed weights and
    /// subtracts weights in turn: with weights 1 and 3, a draw of 2.0 passes index 0 and returns
    /// index 1.
    /// </summary>
    public static class Generator
    {
        private class FuncGenerator<T> : IGenerator<T>
        {
            private readonly Func<T> next;

            public FuncGenerator(Func<T> next)
            {
                this.next = next;
            }

            public T Next()
            {
                return next();
            }
        }

        public static T Next<T>(IGenerator<T> generator)
        {
            return generator.Next();
        }

        /// <summary>0, 1, ..., n - 1, then again from 0.</summary>
        public static IGenerator<int> Count(int n)
        {
            int i = -1;
            return new FuncGenerator<int>(() => i = (i + 1) % n);
        }

        /// <summary>The elements in order, then again from the first.</summary>
        public static IGenerator<T> Repeat<T>(IEnumerable<T> elements)
        {
            var list = new List<T>(elements);
            IGenerator<int> index = Count(list.Count);
            return new FuncGenerator<T>(() => list[index.Next()]);
        }

        /// <summary>Each value of the generator, repeatCount times in a row.</summary>
        public static IGenerator<T> RepeatEach<T>(IGenerator<T> generator, int repeatCount)
        {
            T current = default(T);
            int left = 0;
            return new FuncGenerator<T>(() =>
            {
                if (left == 0)
                {
                    current = generator.Next();
                    left = repeatCount;
                }
                left--;
                return current;
            });
        }

        /// <summary>The element at each index the index generator gives.</summary>
        public static IGenerator<T> Choose<T>(IList<T> elements, IGenerator<int> indexGenerator)
        {
            return new FuncGenerator<T>(() => elements[indexGenerator.Next()]);
        }

        /// <summary>The next value of the generator at each index the index generator gives.</summary>
        public static IGenerator<T> Choose<T>(IList<IGenerator<T>> generators, IGenerator<int> indexGenerator)
        {
            return new FuncGenerator<T>(() => generators[indexGenerator.Next()].Next());
        }

        public static IGenerator<T> ChooseUniformRandom<T>(IList<T> elements)
        {
            return new FuncGenerator<T>(() => GLRandom.Choose(elements));
        }

        public static IGenerator<T> ChooseUniformRandom<T>(IList<IGenerator<T>> generators)
        {
            return new FuncGenerator<T>(() => GLRandom.Choose(generators).Next());
        }

        /// <summary>Indexes drawn with chances proportional to the frequencies.</summary>
        public static IGenerator<int> FrequencyRandomInt(IEnumerable<float> frequencies)
        {
            var weights = new List<float>(frequencies);
            float total = 0f;
            foreach (float weight in weights)
                total += weight;
            return new FuncGenerator<int>(() =>
            {
                float draw = Random.value * total;
                for (int i = 0; i < weights.Count - 1; i++)
                {
                    draw -= weights[i];
                    if (draw < 0f)
                        return i;
                }
                return weights.Count - 1;
            });
        }

        /// <summary>Values of the generator that pass the predicate; throws TimeoutException after maxAttempts failed draws.</summary>
        public static IGenerator<T> Where<T>(this IGenerator<T> generator, Func<T, bool> predicate, int maxAttempts)
        {
            return new FuncGenerator<T>(() =>
            {
                for (int i = 0; i < maxAttempts; i++)
                {
                    T value = generator.Next();
                    if (predicate(value))
                        return value;
                }
                throw new TimeoutException("No value passed the predicate in " + maxAttempts + " attempts");
            });
        }

        public static IGenerator<TResult> Select<T, TResult>(this IGenerator<T> generator, Func<T, TResult> selector)
        {
            return new FuncGenerator<TResult>(() => selector(generator.Next()));
        }
    }
}
