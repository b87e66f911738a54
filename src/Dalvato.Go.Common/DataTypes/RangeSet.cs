/*
 * Stores a set of T as a list of Range<T> kept sorted by Min. AddRange merges a new range with any
 * stored range it overlaps or directly follows under the successor delegate, so consecutive values
 * added that way share one range. Adding an element goes through AddRange, which collects touching
 * ranges, unions them with the new one and reinserts the result; removing an element splits its
 * containing range with Range.Split. Lookups scan the list linearly. Trimming edits the stored
 * Range objects' bounds in place, while GetRanges and Clone hand out new Range instances. The
 * nested enumerator walks the ranges in order and yields each of their members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Common.DataTypes
{
    public sealed partial class RangeSet<T> : ICloneable, IEnumerable<T> where T : IComparable<T>
    {
        #region Formats

        private const string FormatFindRelationshipUnexpectedCase = "Comparison between {0} and {1} produced an unexpected result.";

        #endregion

        #region Enum and Constants

        /// <summary>
        /// Orders ranges by Min only, the key that Insert and AddRange sort the list by.
        /// </summary>
        private static readonly Comparison<Range<T>> RangeComparisonInSets = (x, y) => x.Min.CompareTo(y.Min);

        /// <summary>
        /// Position of a value relative to one range, as returned by FindRelationship. Before is
        /// below Min, After is above Max, Starts equals Min of a longer range, Ends equals Max,
        /// Inner is strictly between, and Singleton equals both bounds of a one-value range.
        /// </summary>
        public enum ElementRangeRelationship { Singleton, Before, Starts, Inner, Ends, After };

        #endregion

        #region Private Fields

        /// <summary>
        /// Passed to every Range the set creates, so all of them step through values the same way.
        /// </summary>
        private readonly Transformation<T> _successor;
        /// <summary>
        /// Created lazily by RangeList; the constructors that take items replace it outright with
        /// the result of Pack.
        /// </summary>
        private List<Range<T>> _rangeList;
        #endregion

        #region Public Constructors

        public RangeSet(Transformation<T> successor)
        {
            _successor = (successor == null) ? throw new ArgumentNullException("successor") : successor;
        }

        public RangeSet(T[] items, Transformation<T> successor) : this(successor)
        {
            RangeList = Pack(items);
        }

        /// <summary>
        /// The swap of reversed bounds happens inside Range, so reversed arguments are accepted
        /// here too.
        /// </summary>
        public RangeSet(T from, T to, Transformation<T> successor) : this(successor)
        {
            RangeList.Add(new Range<T>(from, to, successor));
        }

        /* 1,5,3,2,6,7,9 */
        public RangeSet(IEnumerable<T> enumerable, Transformation<T> successor) : this(successor)
        {
            // The enumerable is materialised into an array once, so a lazy sequence runs only a
            // single time.
            T[] elements = enumerable.ToArray();
            RangeList = Pack(elements);
        }

        #endregion

        #region Operators

        /// <summary>
        /// Builds the union element by element with the left operand's successor. The cost grows
        /// with the number of members, not of ranges, and b's successor is not used.
        /// </summary>
        public static RangeSet<T> operator +(RangeSet<T> a, RangeSet<T> b)
        {
            RangeSet<T> result = new RangeSet<T>(a._successor);

            foreach (T element in a) result.Add(element);
            foreach (T element in b) result.Add(element);

            return result;
        }

        /// <summary>
        /// Works on a clone, so the left operand stays unchanged.
        /// </summary>
        public static RangeSet<T> operator -(RangeSet<T> x, T item)
        {
            RangeSet<T> rangeSet = (RangeSet<T>)x.Clone();
            rangeSet.Remove(item);

            return rangeSet;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Successor of the end of the lowest range, for example 4 for {[0..3], [6..8]}; an empty
        /// set gives default(T). Values below the first range are not considered.
        /// </summary>
        public T FirstHole
        {
            get
            {
                return RangeList.Count > 0 ? _successor(RangeList[0].Max) : default(T);
            }
        }

        /// <summary>
        /// For int with {[0..3]} the result is FirstHole, 4; with {[2..3]} it is 0.
        /// </summary>
        public T FirstMinimumHole
        {
            get
            {
                // When the first range does not start at default(T), default(T) itself is
                // reported as free. Otherwise the result is FirstHole.
                return (RangeList.Count > 0 && !RangeList[0].Min.Equals((default(T)))) ? (default(T)) : FirstHole;
            }
        }

        public bool IsEmpty { get { return RangeList.Count == 0; } }

        /// <summary>
        /// Like Min, an empty set reports default(T), which a caller can tell apart from a stored
        /// default(T) only by checking IsEmpty.
        /// </summary>
        public T Max
        {
            get
            {
                return RangeList.Count > 0 ? RangeList[RangeList.Count - 1].Max : default(T);
            }
        }

        public T Min
        {
            get
            {
                return RangeList.Count > 0 ? RangeList[0].Min : default;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Created on first read, so every member can use it without a null check.
        /// </summary>
        private List<Range<T>> RangeList
        {
            get
            {
                return _rangeList ?? (_rangeList = new List<Range<T>>());
            }

            set
            {
                _rangeList = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each range is re-added through AddRange, which builds a fresh Range&lt;T&gt;, so
        /// trimming the clone never moves the original's bounds.
        /// </summary>
        public object Clone()
        {
            RangeSet<T> rangeSet = new RangeSet<T>(_successor);
            foreach (Range<T> range in RangeList) rangeSet.AddRange(range.Min, range.Max);

            return rangeSet;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // Typed, so foreach over a range set gives its elements as T.
        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator<T>(this);
        }

        public RangeSet<T> Add(T element)
        {
            return AddRange(element, element);
        }

        public RangeSet<T> Add(IEnumerable<T> elements)
        {
            foreach (T element in elements)
            {
                Add(element);
            }

            return this;
        }

        /// <summary>
        /// Fills FirstHole and returns it; on an empty set that is default(T). The hole directly
        /// follows the first range, so AddRange merges it in. For example, {[0..3], [5..6]} becomes
        /// {[0..6]}, because 4 touches both ranges.
        /// </summary>
        public T AddNext()
        {
            T nextElement = FirstHole;
            Add(nextElement);
            return nextElement;
        }

        /// <summary>
        /// Merges the new bounds with every stored range that overlaps or is adjacent to them. With
        /// x+1 and {[1..3], [7..9]}, AddRange(4, 6) finds both ranges touching, since 3+1 is 4 and
        /// 6+1 is 7. It removes them and inserts the union [1..9].
        /// </summary>
        public RangeSet<T> AddRange(T from, T to)
        {
            if (from.CompareTo(to) > 0) //va invertito cmq
            {
                T x = to;
                to = from;
                from = x;
            }

            Range<T> newRange = new Range<T>(from, to, _successor);
            // Touching ranges are gathered first and removed afterwards, because changing
            // RangeList inside the foreach would make its enumerator throw.
            List<Range<T>> touchingList = new List<Range<T>>(RangeList.Count);
            bool overlappingLeft = false;

            foreach (Range<T> item in RangeList)
            {
                // Once a touching range has been seen, the scan stops at a later range whose
                // successor of Max still falls below the new Min.
                if (overlappingLeft && _successor(item.Max).CompareTo(newRange.Min) < 0) break;

                if (OverlapOrTouch(item, newRange))
                {
                    touchingList.Add(item);
                    overlappingLeft = true;
                }
            }

            Range<T> range = newRange;

            // Union keeps only the outer bounds. No gap is absorbed, because each collected range
            // overlaps or touches the new range.
            foreach (Range<T> item in touchingList)
            {
                Remove(item);
                range = Union(item, range);
            }

            Insert(range);
            RangeList.Sort(RangeComparisonInSets);

            return this;
        }

        public void Clear()
        {
            RangeList.Clear();
        }

        /// <summary>
        /// Linear scan over the ranges, not a binary search on the sorted list.
        /// </summary>
        public bool Contains(T element)
        {
            return GetContainerRange(element) != null;
        }

        /// <summary>
        /// Returns copies, so callers can change or trim them without affecting the set.
        /// </summary>
        public List<Range<T>> GetRanges()
        {
            return RangeList.Select(range => new Range<T>(range.Min, range.Max, _successor)).ToList();
        }

        public RangeSet<T> Remove(T item)
        {
            if (Contains(item) == false) return this;

            Range<T> range = GetContainerRange(item);

            if (range == null) return this;

            Remove(range);

            // With x+1, removing 3 from [1..5] leaves [1..2] and [4..5]. Removing the only value
            // of [7..7] gives two nulls, so that range simply disappears.
            Pair<Range<T>, Range<T>> splitted = range.Split(item);
            if (splitted.FirstItem != null) Insert(splitted.FirstItem);
            if (splitted.SecondItem != null) Insert(splitted.SecondItem);

            return this;
        }

        public RangeSet<T> RemoveAll(IEnumerable<T> items)
        {
            // Items are copied to a list first. If this set itself is passed, removals would
            // otherwise change RangeList while its own enumerator walks it, and List<T>'s
            // enumerator throws on that.
            foreach (T item in items.ToList()) Remove(item);
            return this;
        }

        public List<T> ToList()
        {
            List<T> list = new List<T>();
            foreach (T element in this) list.Add(element);
            return list;
        }

        public override string ToString()
        {
            return StringHelper.Listing(RangeList);
        }

        /// <summary>
        /// Reversed bounds are swapped, then values below 'from' and above 'to' are dropped. For
        /// {[1..3], [5..9], [12..14]}, Trim(2, 6) leaves {[2..3], [5..6]}.
        /// </summary>
        public void Trim(T from, T to)
        {
            if (from.CompareTo(to) > 0)
            {
                T x = to;
                to = from;
                from = x;
            }

            TrimStart(from);
            TrimEnd(to);
        }

        /// <summary>
        /// Drops every value greater than 'to'. Ranges that start after 'to' are removed. A range
        /// containing 'to' has its Max cut in place.
        /// </summary>
        public void TrimEnd(T to)
        {
            // Ranges to drop are collected and removed after the loop, since RangeList cannot
            // change while the foreach walks it. When ranges are disjoint, only one stored range
            // can contain 'to', so a single variable holds the range to shorten.
            List<Range<T>> trimList1 = new List<Range<T>>();
            Range<T> trimList2 = null;

            foreach (Range<T> range in RangeList)
            {
                // The relationship is of 'to' to the range, so Before means the whole range lies
                // above 'to'.
                switch (FindRelationship(to, range))
                {
                    case ElementRangeRelationship.Before: //rimuovi poichè li contiene tutti
                        trimList1.Add(range);
                        break;
                    case ElementRangeRelationship.Starts:
                    case ElementRangeRelationship.Inner:  //ferma 'range' all'indice indicato
                    case ElementRangeRelationship.Ends:   //ok non cambia nulla dato che coincideno gli indici finali
                        trimList2 = range;
                        break;
                    case ElementRangeRelationship.Singleton: //non fare nulla poiché 'to' è il solo valore e resta
                    case ElementRangeRelationship.After: //non fare nulla poiché il range è minore di to 
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("to");
                }
            }

            foreach (Range<T> item in trimList1) RangeList.Remove(item);

            if (trimList2 != null)
                trimList2.Max = to; //non conviene l'utilizzo della funzione 'Remove' poiché sta andando a cercare il conteiner-'range' e inserendo una nuova parte dello 'split-range'
        }

        /// <summary>
        /// Mirror of TrimEnd: drops values below 'from', removing earlier ranges and cutting Min in
        /// place.
        /// </summary>
        public void TrimStart(T from)
        {
            // As in TrimEnd, the relationship is of the bound to the range: After means the whole
            // range lies below 'from' and is dropped. A range whose Max equals 'from' becomes the
            // single value [from].
            List<Range<T>> trimList1 = new List<Range<T>>();
            Range<T> trimList2 = null;

            foreach (Range<T> range in RangeList)
            {
                switch (FindRelationship(from, range))
                {
                    case ElementRangeRelationship.After: //rimuovi poichè li contiene tutti
                        trimList1.Add(range);
                        break;
                    case ElementRangeRelationship.Starts:
                    case ElementRangeRelationship.Inner:  //ferma 'range' all'indice indicato
                    case ElementRangeRelationship.Ends:
                        trimList2 = range;
                        break;
                    case ElementRangeRelationship.Singleton: //non fare nulla poiché 'from' è il solo valore e resta
                    case ElementRangeRelationship.Before: //non fare nulla poiché il range è maggiore di from 
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("from");
                }
            }

            foreach (Range<T> item in trimList1) RangeList.Remove(item);

            if (trimList2 != null)
                trimList2.Min = from; //non conviene l'utilizzo della funzione 'Remove' poiché sta andando a cercare il conteiner-'range' e inserendo una nuova parte dello 'split-range'
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Classifies the element against one range with CompareTo alone. Every consistent
        /// combination of the two comparisons is covered, so the throw is reached only when
        /// CompareTo answers differently for the same pair across calls.
        /// </summary>
        private static ElementRangeRelationship FindRelationship(T element, Range<T> range) //niente a che vedere con gli indici dei vettori dato che li rappresenta solo i valori in sequenza e non vettore. Es: 0,1,4,7,10
        {
            if (element.CompareTo(range.Min) < 0) return ElementRangeRelationship.Before;

            if (element.CompareTo(range.Min) == 0 && element.CompareTo(range.Max) == 0) return ElementRangeRelationship.Singleton;

            if (element.CompareTo(range.Min) == 0 && element.CompareTo(range.Max) < 0) return ElementRangeRelationship.Starts;

            if (element.CompareTo(range.Min) > 0 && element.CompareTo(range.Max) < 0) return ElementRangeRelationship.Inner;

            if (element.CompareTo(range.Min) > 0 && element.CompareTo(range.Max) == 0) return ElementRangeRelationship.Ends;

            if (element.CompareTo(range.Max) > 0) return ElementRangeRelationship.After;

            throw new ApplicationException(string.Format(FormatFindRelationshipUnexpectedCase, element, range));
        }

        /// <summary> Trova (se presente, altrimenti Default) il Range che contenga il parametro-'element' </summary>
        private Range<T> GetContainerRange(T element)
        {
            return (Range<T>)RangeList.FirstOrDefault(range => range.Contains(element));
        }

        /// <summary>
        /// Sorting after each add keeps RangeList ordered by Min, which FirstHole, Min, Max and the
        /// enumerator depend on.
        /// </summary>
        private void Insert(Range<T> newRange)
        {
            RangeList.Add(newRange);
            RangeList.Sort(RangeComparisonInSets);
        }

        /// <summary>
        /// True when the ranges share a value or one ends just before the other starts: under x+1,
        /// [1..3] and [4..6] touch, while [1..3] and [5..6] do not. Adjacency is judged only by the
        /// successor, so with a step of 2, [1..3] and [5..6] would touch.
        /// </summary>
        private bool OverlapOrTouch(Range<T> a, Range<T> b)
        {
            if (a.Max.CompareTo(b.Min) < 0)
                return _successor(a.Max).CompareTo(b.Min) == 0;

            if (b.Max.CompareTo(a.Min) < 0)
                return _successor(b.Max).CompareTo(a.Min) == 0;

            return true;
        }

        private void Remove(Range<T> range)
        {
            RangeList.Remove(range);
        }

        /// <summary>
        /// Takes the lower Min and the higher Max, so [1..3] and [4..6] give [1..6]. The only
        /// caller, AddRange, passes ranges that touch the one being built.
        /// </summary>
        private Range<T> Union(Range<T> a, Range<T> b)
        {
            T minValue = a.Min.CompareTo(b.Min) <= 0 ? a.Min : b.Min;
            T maxValue = a.Max.CompareTo(b.Max) >= 0 ? a.Max : b.Max;

            return new Range<T>(minValue, maxValue, _successor);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Chains a list enumerator over the ranges with a Range enumerator inside the current
        /// range, and moves on to the next range when the inner one is used up.
        /// </summary>
        private sealed class Enumerator<E> : IEnumerator<E> where E : IComparable<E>
        {
            bool _isReset = true;
            E _current;
            Range<E> _currentRange;
            Range<E>.Enumerator<E> _currentRangeEnumerator;
            /// <summary>
            /// List&lt;T&gt;.Enumerator is a struct. This field is not readonly, so MoveNext
            /// advances the stored enumerator rather than a copy.
            /// </summary>
            List<Range<E>>.Enumerator _listEnumerator;

            internal Enumerator(RangeSet<E> rangeSet)
            {
                _listEnumerator = rangeSet.RangeList.GetEnumerator();
            }

            #region IEnumerator<E> Members

            E IEnumerator<E>.Current
            {
                get
                {
                    if (_isReset)
                        throw new InvalidOperationException("The enumerator is positioned before the first element of the collection or after the last element.");
                    return _current;
                }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
            }

            #endregion

            #region IEnumerator Members

            public object Current { get { return ((IEnumerator<E>)this).Current; } }

            public bool MoveNext()
            {
                if (_isReset)
                {
                    // For an empty list, MoveNext returns false and Current is then null, which is
                    // how an empty set is detected.
                    _listEnumerator.MoveNext();
                    _currentRange = _listEnumerator.Current;
                    if (_currentRange == null)
                        return false;

                    // The public GetEnumerator returns the nested Enumerator instance, so the 'as'
                    // cast yields it.
                    _currentRangeEnumerator = _currentRange.GetEnumerator() as Range<E>.Enumerator<E>;
                }

                // _isReset is set again after the last element, so reading Current past the end
                // throws.
                _isReset = !MoveNextInRange();
                return !_isReset;
            }

            public void Reset()
            {
                _isReset = true;
            }

            private bool MoveNextInRange()
            {
                if (_currentRangeEnumerator.MoveNext())
                {
                    // The cast is needed because Range's enumerator exposes Current publicly only
                    // as object.
                    _current = (E)_currentRangeEnumerator.Current;
                    return true;
                }
                // A range whose Min is not above its Max yields at least its Min, so after one
                // move to the following range the recursive call normally produces a value.
                return MoveToNextRange() && MoveNextInRange();
            }

            private bool MoveToNextRange()
            {
                if (_listEnumerator.MoveNext())
                {
                    _currentRange = _listEnumerator.Current;
                    if (_currentRange == null)
                        return false;
                    _currentRangeEnumerator = _currentRange.GetEnumerator() as Range<E>.Enumerator<E>;
                    return true;
                }
                return false;
            }

            #endregion
        }

        #endregion
    }
}
