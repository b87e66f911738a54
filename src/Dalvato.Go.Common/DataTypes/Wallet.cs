using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.DataTypes {
	/// <summary>Represents a strongly typed set of objects that can be accessed by index. Provides methods to search, sort, and manipulate wallets.</summary>
	/// <typeparam name="T">The type of elements in the wallet.</typeparam>
	public sealed class Wallet<T> : ICollection<T>, ICollection, IEquatable<Wallet<T>> where T : IComparable<T> {
		#region SyncRoot and ItemList
		/// <summary>Gets a value indicating whether this <see cref="Wallet{T}" /> is synchronized (thread-safe).</summary>
		/// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
		public bool IsSynchronized => ((ICollection)ItemList.Keys).IsSynchronized;

		/// <summary>Gets the object used to synchronize access to this instance.</summary>
		/// <value>The object used to synchronize access to this instance.</value>
		public object SyncRoot => ((ICollection)ItemList.Keys).SyncRoot;

		SortedList<T, int> _itemList;
		SortedList<T, int> ItemList {
			get => _itemList ?? (_itemList = new SortedList<T, int>());
			set => _itemList = value;
		}
		#endregion

		#region --- Operators ---
		/// <summary>Implements the operator +.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		/// <remarks>On Wallets, the operator <c>+</c> is equivalent to <see cref="Merge(Wallet{T})" />.</remarks>
		public static Wallet<T> operator +(Wallet<T> a, Wallet<T> b) => a | b;

		/// <summary>Implements the operator &amp; (logical-AND).</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		/// <remarks>On Wallets, the operator <c>&amp;</c> is equivalent to <see cref="Intersection(Wallet{T})" />.</remarks>
		public static Wallet<T> operator &(Wallet<T> a, Wallet<T> b) {
			var result = new Wallet<T>();
			foreach (var item in a | b) {
				if (a[item] > 0 && b[item] > 0)
					result.ItemList.Add(item, Math.Min(a[item], b[item]));
			}
			return result;
		}

		/// <summary>Implements the operator | (logical-OR).</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		/// <remarks>On Wallets, the operator <c>|</c> is equivalent to <see cref="Merge(Wallet{T})" />.</remarks>
		public static Wallet<T> operator |(Wallet<T> a, Wallet<T> b) {
			var result = new Wallet<T>(a.WithDuplicates);
			result.AddRange(b.WithDuplicates);
			return result;
		}

		/// <summary>Implements the operator ==.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(Wallet<T> a, Wallet<T> b) {
			if (Equals(a, null) || Equals(b, null))
				return Equals(a, null) && Equals(b, null);

			if (a.Count != b.Count)
				return false;

			return a.All(item => b[item] == a[item]);
		}

		/// <summary>Implements the operator &gt;.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >(Wallet<T> a, Wallet<T> b) => a >= b && a != b;

		/// <summary>Implements the operator &gt;=.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >=(Wallet<T> a, Wallet<T> b) => b.All(item => b[item] <= a[item]);

		/// <summary>Performs an implicit conversion from <see cref="Wallet{T}" /> to <see cref="List{T}" />.</summary>
		/// <param name="wallet">The wallet.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator List<T>(Wallet<T> wallet) => new List<T>((IEnumerable<T>)wallet);

		/// <summary>Performs an implicit conversion from <see cref="Wallet{T}" /> to <see cref="Set{T}" />.</summary>
		/// <param name="wallet">The wallet.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator Set<T>(Wallet<T> wallet) => new Set<T>((IEnumerable<T>)wallet.ItemList.Keys);

		/// <summary>Implements the operator !=.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(Wallet<T> a, Wallet<T> b) => !(a == b);

		/// <summary>Implements the operator &lt;.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <(Wallet<T> a, Wallet<T> b) => a <= b && a != b;

		/// <summary>Implements the operator &lt;=.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <=(Wallet<T> a, Wallet<T> b) => a.All(item => a[item] <= b[item]);

		/// <summary>Implements the operator -.</summary>
		/// <param name="a">The A.</param>
		/// <param name="b">The b.</param>
		/// <returns>The result of the operator.</returns>
		/// <remarks>On Wallets, the operator <c>-</c> is equivalent to <see cref="Difference(Wallet{T})" />.</remarks>
		public static Wallet<T> operator -(Wallet<T> a, Wallet<T> b) {
			// we don't want to remove any item from A
			var result = new Wallet<T>(a.WithDuplicates);
			foreach (var item in b) {
				if (b[item] <= 0) 
					continue;
				if (b[item] >= a[item])
					result.ItemList.Remove(item);
				else
					result.ItemList[item] -= b[item];
			}
			return result;
		}
		#endregion

		/// <summary>Initializes a new instance of the <see cref="Wallet{T}" /> class that is empty and has the default initial capacity.</summary>
		public Wallet() {
		}

		/// <summary>Initializes a new instance of the <see cref="Wallet{T}" /> class that is empty and has the specified initial capacity.</summary>
		/// <param name="capacity">The initial capacity.</param>
		public Wallet(int capacity) {
			ItemList = new SortedList<T, int>(capacity);
		}

		/// <summary>Initializes a new instance of the <see cref="Wallet{T}" /> class using values from another <see cref="IEnumerable{T}">object</see>.</summary>
		/// <param name="items">The other <see cref="IEnumerable{T}">object</see>.</param>
		public Wallet(IEnumerable<T> items) {
			AddRange(items);
		}

		/// <summary>Gets the number of occurrences of the specified object in the <see cref="Wallet{T}" />.</summary>
		/// <value>The item.</value>
		/// <param name="item">The item.</param>
		/// <returns>The number of occurrences of the object in the <see cref="Wallet{T}" />.</returns>
		public int this[T item] => ItemList.TryGetValue(item, out int n) ? n : 0;

		/// <summary>Gets the number of distinct items in the <see cref="Wallet{T}" />.</summary>
		/// <value>The number of distinct items in the <see cref="Wallet{T}" />.</value>
		public int Count => ItemList.Count;

		/// <summary>Gets the number of occurrences, including duplicates, of the items in the <see cref="Wallet{T}" />.</summary>
		/// <value>The number of occurrences of the items in the <see cref="Wallet{T}" />.</value>
		public int CountWithDuplicates {
			get {
				var counter = 0;
				foreach (int n in ItemList.Values)
					counter += n;
				return counter;
			}
		}

		/// <summary>Gets a list of the items, each repeated as many times as it occurs in the <see cref="Wallet{T}" />.</summary>
		/// <value>The items including duplicates.</value>
		public List<T> WithDuplicates {
			get {
				var result = new List<T>(Count);
				foreach (var pair in ItemList) {
					for (var i = 0; i < pair.Value; i++)
						result.Add(pair.Key);
				}
				return result;
			}
		}

		/// <summary>Gets a value indicating if the <see cref="Wallet{T}" /> object is read-only.</summary>
		/// <value><c>true</c> if object is read-only; otherwise, <c>false</c>.</value>
		public bool IsReadOnly => false;

		/// <summary>Adds an item to the <see cref="Wallet{T}" />.</summary>
		/// <param name="item">The item.</param>
		public void Add(T item) {
			if (!ItemList.ContainsKey(item))
				ItemList.Add(item, 1);
			else
				ItemList[item]++;
		}

		/// <summary>Adds the elements of a specified array to the end of the <see cref="Wallet{T}" />.</summary>
		/// <param name="items">The items.</param>
		public void AddRange(IEnumerable<T> items) {
			foreach (var item in items)
				Add(item);
		}

		/// <summary>Removes all items from the <see cref="Wallet{T}" />.</summary>
		public void Clear() => ItemList.Clear();

		/// <summary>Determines whether the <see cref="Wallet{T}" /> contains an element.</summary>
		/// <param name="item">The item.</param>
		/// <returns><c>true</c> if the <see cref="Wallet{T}" /> contains an element; otherwise, <c>false</c>.</returns>
		public bool Contains(T item) => ItemList.ContainsKey(item);

		/// <summary>Converts the elements in the current <see cref="Wallet{T}" /> to another type, and returns a wallet containing the converted elements.</summary>
		/// <param name="converter">The converter.</param>
		/// <returns>The converted wallet.</returns>
		public Wallet<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter) where TOutput : IComparable<TOutput> {
			if (converter == null)
				throw new ArgumentNullException(nameof(converter));
			var result = new Wallet<TOutput>(Count);
			foreach (var pair in ItemList) {
				var key = converter(pair.Key);
				result.ItemList[key] = result[key] + pair.Value;
			}
			return result;
		}

		/// <summary>Copies the entire <see cref="Wallet{T}" /> to a compatible one-dimensional <see cref="Array" />, starting at the specified index of the target array.</summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(Array array, int index) => ((ICollection)ItemList.Keys).CopyTo(array, index);

		/// <summary>Copies the entire <see cref="Wallet{T}" /> to a compatible one-dimensional <see cref="Array" />, starting at the specified index of the target array.</summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(T[] array, int index) => ItemList.Keys.CopyTo(array, index);

		/// <summary>Creates a new <see cref="Wallet{T}" /> that contains the items from A, minus those in B.</summary>
		/// <param name="other">The other <see cref="Wallet{T}" />.</param>
		/// <returns>The difference between two sets.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="other" /> is <c>null</c>.</exception>
		public Wallet<T> Difference(Wallet<T> other) {
			if (other == null)
				throw new ArgumentNullException(nameof(other));
			return this - other;
		}

		/// <summary>Determines whether the specified <see cref="object" />, is equal to this instance.</summary>
		/// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) => obj is Wallet<T> ? this == obj as Wallet<T> : base.Equals(obj);

		/// <summary>Determines whether the specified <see cref="Wallet{T}" />, is equal to this instance.</summary>
		/// <param name="other">The <see cref="Wallet{T}" /> to compare with this instance.</param>
		/// <returns><c>true</c> if the specified <see cref="Wallet{T}" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(Wallet<T> other) => this == other;

		/// <summary>Retrieves all the elements that match the conditions defined by the specified predicate.</summary>
		/// <param name="match">The match.</param>
		/// <returns>A <see cref="Wallet{T}" /> containing all the items that match.</returns>
		public Wallet<T> FindAll(Predicate<T> match) {
			if (match == null)
				throw new ArgumentNullException(nameof(match));
			var result = new Wallet<T>();
			foreach (var pair in ItemList) {
				if (match(pair.Key))
					result.ItemList.Add(pair.Key, pair.Value);
			}
			return result;
		}

		/// <summary>Returns an enumerator that iterates through the <see cref="Wallet{T}" />.</summary>
		/// <returns>An enumerator that can be used to iterate through the <see cref="Wallet{T}" />.</returns>
		public IEnumerator<T> GetEnumerator() => ItemList.Keys.GetEnumerator();

		/// <summary>Returns a non-generic enumerator over the items and their occurrences.</summary>
		/// <returns>An enumerator over the underlying item list.</returns>
		IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)ItemList).GetEnumerator();

		/// <summary>Returns a hash code for this instance.</summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode() => ItemList.Aggregate(0, (h, p) => h * 31 + p.Key.GetHashCode() * 17 + p.Value);

		/// <summary>Creates a new <see cref="Wallet{T}" /> that contains only the items in both itself and another <see cref="Wallet{T}" />.</summary>
		/// <param name="other">The other <see cref="Wallet{T}" />.</param>
		/// <returns>The intersection of two sets.</returns>
		/// <exception cref="ArgumentNullException">When the argument is null.</exception>
		public Wallet<T> Intersection(Wallet<T> other) {
			if (other == null)
				throw new ArgumentNullException(nameof(other));
			return this & other;
		}

		/// <summary>Creates a new <see cref="Wallet{T}" /> that contains the items from A, plus those in B.</summary>
		/// <param name="other">The other <see cref="Wallet{T}" />.</param>
		/// <returns>The merge of two sets.</returns>
		/// <exception cref="ArgumentNullException">When the argument is null.</exception>
		public Wallet<T> Merge(Wallet<T> other) {
			if (other == null)
				throw new ArgumentNullException(nameof(other));
			return this | other;
		}

		/// <summary>Removes one occurrence of a specific item from the <see cref="Wallet{T}" />.</summary>
		/// <param name="item">The item.</param>
		/// <returns><c>true</c> if item is successfully removed; otherwise, <c>false</c>. This method also returns false if item was not found.</returns>
		public bool Remove(T item) {
			if (!ItemList.ContainsKey(item))
				return false;
			ItemList[item]--;
			return ItemList[item] != 0 || ItemList.Remove(item);
		}

		/// <summary>Removes one occurrence of each of the specified items.</summary>
		/// <param name="items">An <see cref="IEnumerable{T}" /> object that represents the objects to remove.</param>
		public void RemoveRange(IEnumerable<T> items) {
			foreach (var item in items)
				Remove(item);
		}

		/// <summary>Returns a listing of the items with their occurrences.</summary>
		/// <returns>The string.</returns>
		public override string ToString() => StringHelper.Listing(ItemList.Select(p => p.Key + "#" + p.Value));
	}
}
