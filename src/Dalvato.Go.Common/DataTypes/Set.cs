/*
 * Wraps a lazily created HashSet<T> as a mathematical set. The operator forms of union,
 * intersection, difference and symmetric difference each build a new Set, while Intersect,
 * Subtract, Unite and the Remove methods change the set in place. Add, Contains and Remove reject
 * null items, whereas Introduce goes straight to the HashSet and reports whether the item was new.
 * Equality and the subset and superset operators are computed from differences and membership
 * tests, and GetHashCode ignores order so that equal sets hash alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace Dalvato.Go.Common.DataTypes
{
    public class Set<T> : ICollection<T>, IEnumerable<T>, IEnumerable, IEquatable<Set<T>>
    {
        private HashSet<T> _itemList;
        private HashSet<T> ItemList
        {
            get
            {
                // Created on first use, so every constructor and member can rely on it being
                // present.
                return _itemList ?? (_itemList = new HashSet<T>());
            }
        }


        #region Operators

        public static Set<T> operator +(Set<T> a, Set<T> b) { return a | b; }

        /// <summary>
        /// Keeps the members of a that b contains, at one hash lookup in b per element of a.
        /// </summary>
        public static Set<T> operator &(Set<T> a, Set<T> b)
        {
            return a.FindAll(b.Contains);
        }

        public static Set<T> operator |(Set<T> a, Set<T> b)
        {
            // Copying a first leaves both operands unchanged.
            Set<T> union = new Set<T>(a);
            union.AddRange(b);
            return union;
        }

        /// <summary>
        /// Determines whether two sets are equal.
        /// </summary>
        public static bool operator ==(Set<T> a, Set<T> b)
        {
            // Equals(a, null) resolves to object.Equals(object, object), so this null check does
            // not call this operator again. Two nulls are equal; a null and a set are not.
            if (Equals(a, null) || Equals(b, null))
                return Equals(a, null) && Equals(b, null);

            // Equal counts plus an empty symmetric difference mean the same members. {1,2} and
            // {1,3} both have count 2, but their symmetric difference is {2,3}.
            return a.Count == b.Count && (a ^ b).Count == 0;
        }

        /// <summary>
        /// Binary minus binds tighter than |, so this is (a - b) | (b - a): {1,2} ^ {2,3} gives
        /// {1,3}.
        /// </summary>
        public static Set<T> operator ^(Set<T> a, Set<T> b) { return a - b | b - a; }

        /// <summary>
        /// Strict superset: a has something b lacks and b has nothing a lacks. {1,2} &gt; {1} is
        /// true, and {1} &gt; {1} is false.
        /// </summary>
        public static bool operator >(Set<T> a, Set<T> b) { return (a - b).Count > 0 && (b - a).Count == 0; }

        /// <summary>
        /// Non-strict: true when every member of b is in a, including when b is empty.
        /// </summary>
        public static bool operator >=(Set<T> a, Set<T> b) { return b.All(a.Contains); }

        public static implicit operator List<T>(Set<T> set)
        {
            // Builds a new List, so changes to the list do not reach the set.
            return new List<T>(set);
        }

        public static bool operator !=(Set<T> a, Set<T> b) { return !(a == b); }

        public static bool operator <(Set<T> a, Set<T> b) { return (b - a).Count > 0 && (a - b).Count == 0; }

        public static bool operator <=(Set<T> a, Set<T> b) { return a.All(b.Contains); }

        public static Set<T> operator -(Set<T> a, Set<T> b)
        {
            return a.FindAll(item => !b.Contains(item));
        }

        #endregion

        /// <summary>
        /// Returns a new instance on each read, so adding to it does not affect later reads.
        /// </summary>
        public static Set<T> Empty { get { return new Set<T>(); } }

        #region Constructors

        public Set() { }

        public Set(params T[] items) { AddRange(items); }

        public Set(IEnumerable<T> items) { AddRange(items); }

        #endregion

        #region Methods

        public void Add(T item)
        {
            if (Equals(item, null)) throw new ArgumentNullException("item");

            ItemList.Add(item);
        }

        public void AddRange(IEnumerable<T> elements)
        {
            foreach (T element in elements) Add(element);
        }

        public void Clear()
        {
            ItemList.Clear();
        }

        public bool Contains(T item)
        {
            if (Equals(item, null)) throw new ArgumentNullException("item");

            return ItemList.Contains(item);
        }

        public Set<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            // Results go through the Set constructor and so through Add, which throws if the
            // converter returns null. Results equal to each other collapse into one member.
            return new Set<TOutput>(ItemList.Select(t => converter(t)));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            ItemList.CopyTo(array, arrayIndex);
        }

        public Set<T> Difference(Set<T> other) { return this - other; }

        public bool Equals(Set<T> other) { return this == other; }

        public override bool Equals(object obj)
        {
            Set<T> set = obj as Set<T>;

            return Equals(set, null) ? ReferenceEquals(this, obj) : this == set;
        }

        public Set<T> FindAll(Predicate<T> match)
        {
            return new Set<T>(ItemList.Where(t => match(t)));
        }

        public IEnumerator<T> GetEnumerator() { return ItemList.GetEnumerator(); }

        /// <summary>
        /// Combines the member hashes in an order-independent way, so sets equal by == hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of member hashes, so the empty set hashes to 0.
            int hash = 0;
            foreach (T item in ItemList)
                hash ^= item == null ? 0 : EqualityComparer<T>.Default.GetHashCode(item);
            return hash;
        }

        /// <summary>
        /// Changes this set, unlike Intersection, which returns a new one.
        /// </summary>
        public void Intersect(Set<T> other)
        {
            RemoveAll(x => !other.Contains(x));
        }

        public Set<T> Intersection(Set<T> other) { return this & other; }

        public Set<T> Intersection(IEnumerable<T> other)
        {
            // Filters other by membership in this set, so duplicates in other collapse, and a null
            // element in other makes Contains throw.
            return new Set<T>(other.Where(t => Contains(t)));
        }

        public bool Introduce(T item)
        {
            // Skips Add's null check and returns HashSet's answer, which is true only when the
            // item was not already present.
            return ItemList.Add(item);
        }

        public bool IntroduceRange(IEnumerable<T> items)
        {
            // The non-short-circuit | makes every item be introduced even after one has succeeded.
            // The result is true if at least one item was new, and false for a null sequence.
            return items != null && items.Aggregate(false, (atLeastOne, item) => atLeastOne | Introduce(item));
        }

        public bool Remove(T item)
        {
            if (Equals(item, null)) throw new ArgumentNullException("item");

            return ItemList.Remove(item);
        }

        public int RemoveAll(Predicate<T> match) { return ItemList.RemoveWhere(match); }

        public bool RemoveRange(IEnumerable<T> items)
        {
            // As in IntroduceRange, every element is attempted; Remove throws on a null element.
            return items != null && items.Aggregate(false, (current, element) => current | Remove(element));
        }

        public void Subtract(Set<T> other)
        {
            RemoveAll(other.Contains);
        }

        public Set<T> SymmetricDifference(Set<T> other) { return this ^ other; }

        public ReadOnlyCollection<T> ToReadOnlyCollection()
        {
            return new ReadOnlyCollection<T>(ItemList.ToList());
        }

        public Set<T> Union(Set<T> other) { return this | other; }

        public void Unite(Set<T> other)
        {
            foreach (T item in other) Add(item);
        }

        #endregion

        #region Properties

        public int Count { get { return ItemList.Count; } }

        public bool IsEmpty { get { return ItemList.Count == 0; } }

        /// <summary>
        /// The setter discards its value, so the set always reports itself as writable.
        /// </summary>
        public virtual bool IsReadOnly { get { return false; } set { } }

        #endregion

        IEnumerator IEnumerable.GetEnumerator() { return ItemList.GetEnumerator(); }
    }
}
