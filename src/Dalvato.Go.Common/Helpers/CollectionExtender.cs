/*
 * Extension helpers for comparing collections and dictionaries, upserting into a dictionary,
 * shuffling arrays in place and picking a random subset. PickRandom builds on Shuffle, and the
 * enumerable comparison forwards to HaveTheSameElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Extension methods on collections.
    /// </summary>
    public static class CollectionExtender
    {
        /// <summary>
        /// Verifies if two collections have the same elements, independently of order.
        /// </summary>
        public static bool HasTheSameElementsOf<T>(this IEnumerable<T> collection, IEnumerable<T> other) where T : IComparable<T>
        {
            return HaveTheSameElements(collection, other);
        }
        public static bool HasTheSameElementsOf<K, T>(this IDictionary<K, T> first, IDictionary<K, T> second)
        {
            // Two null dictionaries count as equal. Otherwise the counts must match, and every key
            // of first must exist in second with a value that Equals it; key order plays no part.
            if (first == null)
                return second == null;
            if (second == null)
                return false;
            if (first.Count != second.Count)
                return false;
            foreach (var firstKV in first)
            {
                if (!second.ContainsKey(firstKV.Key))
                    return false;
                if (!firstKV.Value.Equals(second[firstKV.Key]))
                    return false;
            }
            return true;
        }

        public static bool HaveTheSameElements<T>(this IEnumerable<T> first, IEnumerable<T> second) where T : IComparable<T>
        {
            if (first == null)
                return second == null;
            if (second == null)
                return false;

            // Sorting both sides compares them as multisets, so {1,1,2} and {1,2,2} differ even
            // though they hold the same distinct values.
            return first.OrderBy(r => r)
                .SequenceEqual((second.OrderBy(r => r)));
        }

        public static bool Introduce<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // Returns true when an existing value was overwritten and false when the key was newly
            // added.
            var result = dictionary.ContainsKey(key);

            if (result)
            {
                dictionary[key] = value;
                return result;
            }

            dictionary.Add(key, value);
            return result;
        }

        /// <summary>
        /// Picks a random n-sized collection out of an existing one.
        /// The selection choice is made only once.
        /// </summary>
        public static IList<T> PickRandom<T>(this ICollection<T> collection, int n)
        {
            // Shuffles an index array rather than the items, so the input collection keeps its
            // order. An n above the count returns every item in random order.
            var pickingChoice = collection.ToArray();
            var randomIndexes = Enumerable.Range(0, pickingChoice.Length).ToArray();

            randomIndexes.Shuffle();
            var randomPickedItems = randomIndexes.Select(i => pickingChoice[i]);

            return new List<T>(randomPickedItems.Take(n));
        }

        /// <summary>
        /// Porting of the shuffle algorithm of ActionScript 3.
        /// </summary>
        public static void Shuffle<T>(this T[] array)
        {
            array.Shuffle(new Random());
        }

        /// <summary>
        /// Porting of the shuffle algorithm of ActionScript 3.
        /// </summary>
        public static void Shuffle<T>(this T[] array, Random alea)
        {
            // Fisher–Yates: each pass draws r from 0 to i-1 within the unshuffled prefix and swaps
            // it into slot i-1. A length-3 array draws r in [0,3) and then in [0,2).
            int i = array.Length;
            while (i > 1)
            {
                int r = alea.Next(i);
                i--;

                T tmp = array[i];
                array[i] = array[r];
                array[r] = tmp;
            }
        }

        public static ReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T> items)
        {
            return new ReadOnlyList<T>(items);
        }
    }
}
