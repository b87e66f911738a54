using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Class that represents a set
    /// </summary>
    /// <typeparam name="T">The type of the element present in the set</typeparam>
    public class Set<T>
        : ICollection<T>
        , IEquatable<Set<T>>
    {
        #region Private Fields

        /// <summary>
        /// Backed by a HashSet with the default comparer, so equality and hashing of T decide
        /// membership.
        /// </summary>
        private HashSet<T> _itemList;

        #endregion

        /// <summary>
        /// Returns an empty set
        /// </summary>
        public static Set<T> Empty => new Set<T>();

        #region Operators

        /// <summary>
        /// Union overloading of the set operator +
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static Set<T> operator +(Set<T> a, Set<T> b) => a | b;

        /// <summary>
        /// Intersection overloading of the set operator &
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static Set<T> operator &(Set<T> a, Set<T> b) => a.FindAll(b.Contains);

        /// <summary>
        /// Union overloading of the set operator |
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static Set<T> operator |(Set<T> a, Set<T> b)
        {
            // The cast picks the IEnumerable<T> ctor instead of params T[], which would try to
            // treat the set as one element.
            Set<T> retVal = new Set<T>((IEnumerable<T>)a);
            retVal.AddRange(b);
            return retVal;
        }

        /// <summary>
        /// Method that determines if two sets with the same template type are the same
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        /// <returns>True if they are the same, false otherwise</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public static bool operator ==(Set<T> a, Set<T> b)
        {
            // unlikely fast path
            if (object.Equals(a, null) || object.Equals(b, null))
                return (object.Equals(a, null) && object.Equals(b, null));

            // Different sizes can never be equal, which skips building the symmetric difference.
            if (a.Count != b.Count)
                return false;

            // Equal sizes and an empty symmetric difference mean same members; for example {1,2}
            // and {2,1} give a Count of 0.
            return ((a ^ b).Count == 0);
        }

        /// <summary>
        /// Symmetric difference overloading of the set operator ^
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static Set<T> operator ^(Set<T> a, Set<T> b) => (a - b) | (b - a);

        /// <summary>
        /// Method that determines if a set contains the other
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static bool operator >(Set<T> a, Set<T> b) => ((a - b).Count > 0) && ((b - a).Count == 0);

        /// <summary>
        /// Method that determines if a set contains the other (in case they are the same too)
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static bool operator >=(Set<T> a, Set<T> b) => b.All(a.Contains);

        /// <summary>
        /// Conversion operator from Set to list
        /// </summary>
        /// <param name="set">Set to convert</param>
        /// <returns>Converted set</returns>
        public static implicit operator List<T>(Set<T> set)
        {
            // Copies into a new list whose order follows the HashSet and is not defined.
            return new List<T>((IEnumerable<T>)set);
        }

        /// <summary>
        /// Method that determines if two sets with the same template type are not the same
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        /// <returns>True if they are not the same, false otherwise</returns>
        public static bool operator !=(Set<T> a, Set<T> b) => !(a == b);

        /// <summary>
        /// Method that determines if a set is contained into the other
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static bool operator <(Set<T> a, Set<T> b) => ((b - a).Count > 0) && ((a - b).Count == 0);

        /// <summary>
        /// Method that determines if a set is contained into the other (in case they are the same too)
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static bool operator <=(Set<T> a, Set<T> b) => a.All(b.Contains);

        /// <summary>
        /// Difference overloading of the set operator -
        /// </summary>
        /// <param name="a">The first set</param>
        /// <param name="b">The second set</param>
        public static Set<T> operator -(Set<T> a, Set<T> b) => a.FindAll(item => !b.Contains(item));

        #endregion

        #region ctors

        /// <summary>
        /// Ctor
        /// </summary>
        public Set()
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="items">List of elements</param>
        public Set(params T[] items)
        {
            this.AddRange(items);
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="items">List of elements</param>
        public Set(IEnumerable<T> items)
        {
            this.AddRange(items);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method that adds an element to the set
        /// </summary>
        /// <param name="item">The element to add</param>
        public void Add(T item)
        {
            // Null is rejected here, in Contains and in Remove, but not in Introduce, so null can
            // only enter through Introduce or IntroduceRange.
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            this.ItemList.Add(item);
        }

        /// <summary>
        /// Method that adds an elements range to the existing ones in the set
        /// </summary>
        /// <param name="elements">Elements to be added</param>
        public void AddRange(IEnumerable<T> elements)
        {
            // Stops at the first null; elements added before it stay in the set.
            foreach (T obj in elements) this.Add(obj);
        }

        /// <summary>
        /// Method that removes all elements in the set
        /// </summary>
        public void Clear()
        {
            this.ItemList.Clear();
        }

        /// <summary>
        /// Method that determines if the set contains an item
        /// </summary>
        /// <param name="item">The item to find</param>
        /// <returns>True if item has been found, false otherwise</returns>
        public bool Contains(T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            return this.ItemList.Contains(item);
        }

        /// <summary>
        /// Method that converts to a new set, all elements in another one
        /// </summary>
        /// <typeparam name="TOutput">Converted type output</typeparam>
        /// <param name="converter">Converter function</param>
        /// <returns>A new set containing all items converted</returns>
        public Set<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            // The converted values go through Add, so two inputs that map to the same output
            // collapse into one, and a null output throws.
            return new Set<TOutput>(this.ItemList.Select(t => converter(t)));
        }

        /// <summary>
        /// Method that copies the hash set to an array
        /// </summary>
        /// <param name="array">The array where to copy the hash set</param>
        /// <param name="arrayIndex">Index where to start ingestion</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            this.ItemList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Method that computes difference between two sets
        /// </summary>
        /// <param name="other">Other sets</param>
        /// <returns>Difference between the two sets</returns>
        public Set<T> Difference(Set<T> other)
        {
            return this - other;
        }

        /// <summary>
        /// Method that determines if a set is the same as another one
        /// </summary>
        /// <param name="other">The other set</param>
        /// <returns>True if the set is the same, false otherwise</returns>
        public bool Equals(Set<T> other)
        {
            return this == other;
        }

        /// <summary>
        /// Method that determines if a set is the same as another one
        /// </summary>
        /// <param name="obj">The other set</param>
        /// <returns>True if the set is the same, false otherwise</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a Set<T> is equal only when it is this same reference.
            if (!(obj is Set<T> other))
                return (object)this == obj;

            return this == other;
        }

        /// <summary>
        /// Method that searches all items matching the specified rule and copy to another set
        /// </summary>
        /// <param name="match">The rule to apply</param>
        /// <returns>The search result</returns>
        public Set<T> FindAll(Predicate<T> match)
        {
            return new Set<T>(this.ItemList.Where(t => match(t)));
        }

        /// <summary>
        /// Method that gets the enumerator of the set
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this.ItemList.GetEnumerator();
        }

        /// <summary>
        /// Method that returns the hash code of the set
        /// </summary>
        /// <returns>Hash code of the set</returns>
        public override int GetHashCode()
        {
            // Combines the member hashes in an order-independent way, so sets equal by == hash alike.
            int hash = 0;
            foreach (T item in this.ItemList)
                hash ^= item == null ? 0 : EqualityComparer<T>.Default.GetHashCode(item);
            return hash;
        }

        /// <summary>
        /// Method that applies the intersection rule on this set
        /// </summary>
        /// <param name="other">The other set</param>
        public void Intersect(Set<T> other)
        {
            // Changes this set in place, unlike Intersection, which returns a new set.
            this.RemoveAll(x => !other.Contains(x));
        }

        /// <summary>
        /// Method that computes intersection between two sets
        /// </summary>
        /// <param name="other">Other sets</param>
        /// <returns>Intersection between the two sets</returns>
        public Set<T> Intersection(Set<T> other)
        {
            return this & other;
        }

        /// <summary>
        /// Method that computes intersection between a set and a collection
        /// </summary>
        /// <param name="other">Other collection</param>
        /// <returns>Intersection between the set and collection</returns>
        public Set<T> Intersection(IEnumerable<T> other)
        {
            // Throws if other holds a null, because Contains rejects null.
            return new Set<T>(other.Where(item => this.Contains(item)));
        }

        /// <summary>
        /// Method that introduces a single item
        /// </summary>
        /// <param name="item">Item to introduce</param>
        /// <returns>True if the item has been added, false otherwise</returns>
        public bool Introduce(T item)
        {
            // Does not check for null and returns false for a duplicate instead of throwing like
            // Add.
            return this.ItemList.Add(item);
        }

        /// <summary>
        /// Method that introduces a number of items
        /// </summary>
        /// <param name="items">Items to introduce</param>
        /// <returns>True if at least one item has been added, false otherwise</returns>
        public bool IntroduceRange(IEnumerable<T> items)
        {
            // Uses | rather than || so every item is introduced, even after one has already
            // succeeded.
            return items != null && items.Aggregate(false, (atLeastOne, item) => atLeastOne | this.Introduce(item));
        }

        /// <summary>
        /// Method that removes a specific item from the set
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>True if removed, false otherwise</returns>
        public bool Remove(T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            return this.ItemList.Remove(item);
        }

        /// <summary>
        /// Method that removes all items in the set matching a specific rule
        /// </summary>
        /// <param name="match">The rule to apply</param>
        /// <returns>The number of items removed</returns>
        public int RemoveAll(Predicate<T> match)
        {
            return this.ItemList.RemoveWhere(match);
        }

        /// <summary>
        /// Method that removes a range of items
        /// </summary>
        /// <param name="items">Items to remove</param>
        /// <returns>True if at least one item has been removed, false otherwise</returns>
		public bool RemoveRange(IEnumerable<T> items)
		{
            // Uses | so every element is tried; a null element throws part way through, after
            // earlier ones are removed.
            return items != null && items.Aggregate(false, (current, element) => current | this.Remove(element));
        }

        /// <summary>
        /// Method that applies the difference rule on this set
        /// </summary>
        /// <param name="other">The other set</param>
        public void Subtract(Set<T> other)
        {
            // Changes this set in place; Difference leaves both sets as they are.
            this.RemoveAll(other.Contains);
        }

        /// <summary>
        /// Method that computes symmetric difference between two sets
        /// </summary>
        /// <param name="other">Other sets</param>
        /// <returns>Symmetric difference between two sets</returns>
        public Set<T> SymmetricDifference(Set<T> other)
        {
            return this ^ other;
        }

        /// <summary>
        /// Method that converts the set to a read only one
        /// </summary>
        /// <returns>The read only set</returns>
        public ReadOnlyCollection<T> ToReadOnlyCollection()
        {
            return new ReadOnlyCollection<T>(this.ItemList.ToList());
        }

        /// <summary>
        /// Method that computes union between two sets
        /// </summary>
        /// <param name="other">Other sets</param>
        /// <returns>Union between two sets</returns>
        public Set<T> Union(Set<T> other)
        {
            return this | other;
        }

        /// <summary>
        /// Method that applies the union rule on this set
        /// </summary>
        /// <param name="other">The other set</param>
        public void Unite(Set<T> other)
        {
            // Changes this set in place; a null in other cannot reach here through Add, but one
            // put in with Introduce throws.
            foreach (T obj in other)
                this.Add(obj);
        }

        /// <summary>
        /// Number of items into the set
        /// </summary>
        public int Count => this.ItemList.Count;

        /// <summary>
        /// Is the set empty?
        /// </summary>
        public bool IsEmpty => this.ItemList.Count == 0;

        /// <summary>
        /// Determines if the set is read only
        /// </summary>
        public virtual bool IsReadOnly
        {
            // Always false; the setter discards the value.
            get { return false; }
            set { }
        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region Private Properties

        /// <summary>
        /// Property that represents a hash set generic item
        /// </summary>
        private HashSet<T> ItemList => this._itemList ?? (this._itemList = new HashSet<T>());

        #endregion
    }
}
