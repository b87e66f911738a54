/*
 * Small generic helpers: element-wise equality for arrays, lists and dictionaries, clamping and
 * range tests built on Comparer<T>.Default, double-to-integer conversions, and array creation,
 * merging and splitting. Between composes NoLessThan and NoMoreThan, and DoIntersect relies on
 * InBetween. The only state is the lazily defaulted wait timeout, which every caller in the
 * process shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Dalvato.Go.Common.Helpers
{
	public static class Utilities
	{
		private static TimeSpan? _waitOneTimeout;

		/// <summary>How long a single wait on a handle lasts before the caller checks again or gives up.</summary>
		public static TimeSpan WaitOneTimeout
		{
			// The first read without a prior set stores one minute, and later reads return the
			// stored value until the setter replaces it.
			get { return _waitOneTimeout ?? (_waitOneTimeout = TimeSpan.FromMinutes(1)).Value; }
			set { _waitOneTimeout = value; }
		}

        public static bool TryConvertToInt64(this double value, out long result)
        {
            // The upper test uses >= because 9.2233720368547758E+18 is 2^63, one past
            // long.MaxValue. Convert.ToInt64 then rounds to the nearest integer with ties to even,
            // so 2.5 gives 2 and 3.5 gives 4.
            if (double.IsNaN(value) || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value) || value < -9.2233720368547758E+18 || value >= 9.2233720368547758E+18)
            {
                result = 0L;
                return false;
            }

            // at this point we know that:
            // MinValue -9223372036854775808
            // <= value <=
            // 9223372036854774784 MaxValue. Convert now will succeed.
            result = Convert.ToInt64(value);
            return true;
        }

		public static bool AreEqual<T>(T[] a, T[] b)
		{
			if (a.Length != b.Length)
			{
				return false;
			}
			return !a.Where((t, i) => !object.Equals(t, b[i])).Any<T>();
		}

		public static bool AreEqual<T>(IList<T> a, IList<T> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}
			int index = 0;
			// The captured index advances once per element inspected, and Any stops at the first
			// mismatch, so elements are compared strictly by position.
			return !a.Any(t => !object.Equals(t, b[index++]));
		}

		public static bool AreEqual<T>(IEqualityComparer<T> comparer, IList<T> a, IList<T> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}
			int index = 0;
			return !a.Any(t => !comparer.Equals(t, b[index++]));
		}

		public static bool AreEqual<K, V>(IDictionary<K, V> a, IDictionary<K, V> b) where V : IEquatable<V>
		{
			if (a.Count != b.Count)
			{
				return false;
			}
			// Once the counts match, every key of a must exist in b with a value equal under
			// object.Equals; the second pass repeats the check from b's side.
			foreach (KeyValuePair<K, V> keyValuePair in a)
			{
				if (!b.ContainsKey(keyValuePair.Key) || !object.Equals(keyValuePair.Value, b[keyValuePair.Key]))
				{
					return false;
				}
			}
			foreach (KeyValuePair<K, V> keyValuePair in b)
			{
				if (!a.ContainsKey(keyValuePair.Key) || !object.Equals(a[keyValuePair.Key], keyValuePair.Value))
				{
					return false;
				}
			}
			return true;
		}

		public static bool AreEqual<K, V>(IEqualityComparer<V> comparer, IDictionary<K, V> a, IDictionary<K, V> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}
			foreach (KeyValuePair<K, V> keyValuePair in a)
			{
				if (!b.ContainsKey(keyValuePair.Key) || !comparer.Equals(keyValuePair.Value, b[keyValuePair.Key]))
				{
					return false;
				}
			}
			foreach (KeyValuePair<K, V> keyValuePair in b)
			{
				if (!a.ContainsKey(keyValuePair.Key) || !comparer.Equals(a[keyValuePair.Key], keyValuePair.Value))
				{
					return false;
				}
			}
			return true;
		}

		public static T Between<T>(this T value, T min, T max)
		{
			return value.NoLessThan(min).NoMoreThan(max);
		}

		public static int Ceiling(this IConvertible number)
		{
			// The conversion goes through double, so 2.1 gives 3 and -2.1 gives -2. A result
			// outside the int range makes Convert.ToInt32 throw OverflowException.
			return Convert.ToInt32(Math.Ceiling(Convert.ToDouble(number)));
		}

		public static T[] CreateArray<T>(T defaultItem, int n)
		{
			T[] array = new T[n];
			for (int i = 0; i < n; i++)
			{
				array[i] = defaultItem;
			}
			return array;
		}

		public static bool DoIntersect<T>(T xMin, T xMax, T yMin, T yMax)
		{
			// Closed ranges overlap when either one starts inside the other, so [1,3] and [3,5]
			// give true because 3 lies in [1,3]. Each range needs min not above max, or InBetween
			// throws.
			return xMin.InBetween(yMin, yMax) || yMin.InBetween(xMin, xMax);
		}

		public static int Floor(this IConvertible number)
		{
			return Convert.ToInt32(Math.Floor(Convert.ToDouble(number)));
		}

		public static bool InBetween<T>(this T value, T min, T max)
		{
			if (Comparer<T>.Default.Compare(min, max) > 0)
			{
				throw new InvalidOperationException("min cannot be higher than max.");
			}
			return Comparer<T>.Default.Compare(value, min) >= 0 && Comparer<T>.Default.Compare(value, max) <= 0;
		}

		public static T[] MergeArrays<T>(params T[][] chunks)
		{
			// Chunks are copied in argument order into one array sized to their total length.
			T[] merged = new T[chunks.Sum((T[] chunk) => chunk.Length)];
			int position = 0;
			foreach (T[] chunk in chunks)
			{
				foreach (T t in chunk)
				{
					merged[position++] = t;
				}
			}
			return merged;
		}

		public static T NoLessThan<T>(this T value, T min)
		{
			return (Comparer<T>.Default.Compare(value, min) < 0) ? min : value;
		}

		public static T NoMoreThan<T>(this T value, T max)
		{
			return (Comparer<T>.Default.Compare(value, max) > 0) ? max : value;
		}

		public static List<T> Singleton<T>(this T item)
		{
			return new List<T>(new T[]
			{
				item
			});
		}

		public static T[][] SplitArrays<T>(T[] total, int[] indexes)
		{
			int chunkCount = indexes.Length;
			T[][] chunks = new T[chunkCount][];
			// Sorts the caller's indexes array in place. Each chunk runs from its index up to the
			// next index, and the last chunk runs to the end. Items before the smallest index are
			// dropped: for ten items and indexes {5, 2}, the chunks hold items 2-4 and 5-9.
			Array.Sort(indexes);
			int i = indexes[0];
			for (int j = 0; j < chunkCount; j++)
			{
				int chunkLength = (j != chunkCount - 1) ? (indexes[j + 1] - indexes[j]) : (total.Length - indexes[j]);
				chunks[j] = new T[chunkLength];
				for (int k = 0; k < chunkLength; k++)
				{
					chunks[j][k] = total[i];
					i++;
				}
			}
			return chunks;
		}
	}
}
