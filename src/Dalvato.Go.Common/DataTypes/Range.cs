/*
 * Models a closed interval of T from Min to Max, both inclusive, whose members are reached by
 * repeatedly applying a caller-supplied successor delegate. Construction swaps reversed bounds.
 * Split removes one value and returns the parts below and above it, and ExtendTo widens the bounds
 * in place. The nested Enumerator records Min and Max when it is created and steps with the
 * successor up to Max, so the bounds must not change while an enumeration is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Dalvato.Go.Common.Delegates;


namespace Dalvato.Go.Common.DataTypes
{
    public sealed class Range<T> : IEnumerable<T>, IEnumerable, IEquatable<Range<T>> where T : IComparable<T>
    {
        #region Private Fields

        /// <summary>
        /// Steps from a value to the next member. Split, PredecessorOf and the enumerator all rely
        /// on it giving strictly increasing values.
        /// </summary>
        private readonly Transformation<T> _successor;

        #endregion

        #region Public Constructors
        /// <summary>
        /// Leaves Min and Max at default(T); they can be set afterwards through the public setters
        /// or ExtendTo.
        /// </summary>
        public Range(Transformation<T> successor)
        {
            if (successor == null)
                throw new ArgumentNullException("successor");

            _successor = successor;
        }

        public Range(T from, T to, Transformation<T> successor)
        {
            if (successor == null)
                throw new ArgumentNullException("successor");

            // Reversed bounds are swapped rather than rejected, so Range(5, 1, s) becomes [1..5].
            if (from.CompareTo(to) > 0) //va invertito cmq
            {
                T x = to;
                to = from;
                from = x;
            }

            Min = from;
            Max = to;

            _successor = successor;
        }
        #endregion

        #region Public Properties

        //fine
        public T Max { get; set; }
        //inizio
        public T Min { get; set; }


        #endregion

        #region Public Methods

        /// <summary>
        /// Tests only the bounds with CompareTo and never calls the successor, so a value between
        /// Min and Max that the successor would skip still counts as contained.
        /// </summary>
        public bool Contains(T element)
        {
            return element.CompareTo(Min) >= 0 && element.CompareTo(Max) <= 0;
        }

        /// <summary>
        /// Moves whichever bound the item lies beyond; an item already within the bounds changes
        /// nothing. Any enumerator created before the change throws on its next MoveNext or Reset.
        /// </summary>
        public void ExtendTo(T item)
        {
            if (item.CompareTo(this.Min) < 0)
                this.Min = item;
            if (item.CompareTo(this.Max) > 0)
                this.Max = item;
        }

        /// <summary>
        /// Removes splitAt and returns the part below it as FirstItem and the part above it as
        /// SecondItem, with null for an empty side. A splitAt below Min returns a copy of the whole
        /// range as SecondItem, and one above Max returns it as FirstItem. With successor x+1,
        /// splitting [1..5] at 3 gives [1..2] and [4..5], because PredecessorOf(3, 1) is 2 and the
        /// successor of 3 is 4; splitting at 1 gives null and [2..5].
        /// </summary>
        public Pair<Range<T>, Range<T>> Split(T splitAt)
        {
            // A one-value range that loses its only value leaves nothing on either side.
            if (splitAt.CompareTo(Min) == 0 && splitAt.CompareTo(Max) == 0)
                return new Pair<Range<T>, Range<T>>(null, null);

            if (splitAt.CompareTo(Min) < 0)
                return new Pair<Range<T>, Range<T>>(null, new Range<T>(Min, Max, _successor));

            if (splitAt.CompareTo(Min) == 0)
                return new Pair<Range<T>, Range<T>>(null, _successor(Min).CompareTo(Max) > 0 ? null : new Range<T>(_successor(Min), Max, _successor));

            if (splitAt.CompareTo(Max) == 0)
                return new Pair<Range<T>, Range<T>>(new Range<T>(Min, PredecessorOf(Max, Min), _successor), null);

            if (splitAt.CompareTo(Max) > 0)
                return new Pair<Range<T>, Range<T>>(new Range<T>(Min, Max, _successor), null);

            T x = PredecessorOf(splitAt, Min);
            T y = _successor(splitAt);
            return new Pair<Range<T>, Range<T>>(new Range<T>(Min, x, _successor), y.CompareTo(Max) > 0 ? null : new Range<T>(y, Max, _successor));
        }

        public override string ToString()
        {
            return Min.CompareTo(Max) == 0 ? $"[{Min}]" : $"[{Min}..{Max}]";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Find the predecessor of an item by brute force search.
        /// </summary>
        /// <remarks>
        /// Terminates when the successor of the candidate is no longer less than item.
        /// </remarks>
        private T PredecessorOf(T item, T from)
        {
            // The walk starts at 'from' because the successor can only move forward. For item 3
            // from 1 with x+1, the loop moves 1 to 2 and stops because the successor of 2 is not
            // below 3.
            T pred = from;
            while (_successor(pred).CompareTo(item) < 0)
            {
                pred = _successor(pred);
            }
            return pred;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new Enumerator<T>(this);
        }

        /// <summary>
        /// foreach on a Range&lt;T&gt; variable picks this public non-generic overload, so the loop
        /// sees Current as object. It returns the same nested Enumerator instance as the generic
        /// overload, and RangeSet's enumerator relies on that when it casts back.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Compares only Min and Max by CompareTo; the successor delegate takes no part.
        /// </summary>
        public bool Equals(Range<T> other)
        {
            return Min.CompareTo(other.Min) == 0 && Max.CompareTo(other.Max) == 0;
        }

        #region Nested Types

        /// <summary>
        /// Yields Min first, then successor values up to and including Max. On each MoveNext and
        /// Reset it compares its recorded bounds with the live range to detect changes.
        /// </summary>
        internal sealed class Enumerator<E> : IEnumerator<E> where E : IComparable<E>
        {
            bool _isReset = true;
            readonly Range<E> _range;
            readonly E _from;
            readonly E _to;
            E _current;

            internal Enumerator(Range<E> range)
            {
                _range = range;
                _from = range.Min;
                _to = range.Max;
            }

            #region IEnumerator<E> Members

            E IEnumerator<E>.Current
            {
                get
                {
                    if (_isReset)
                        throw new InvalidOperationException("The enumerator is positioned before the first element of the collection.");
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

            public bool MoveNext()
            {
                if (_to.CompareTo(_range.Max) != 0 || _from.CompareTo(_range.Min) != 0)
                    throw new InvalidOperationException("The collection was modified after the enumerator was created.");

                E next;
                if (_isReset)
                {
                    next = _from;
                    _isReset = false;
                }
                else
                {
                    // Stopping here when the last value was Max means the successor is never
                    // applied to Max itself.
                    if (_current.CompareTo(_to) == 0)
                        return false;

                    next = _range._successor(_current);
                    // Catches a successor that stalls or goes backward, which would otherwise loop
                    // forever or yield values out of order.
                    if (next.CompareTo(_current) <= 0)
                        throw new InvalidOperationException("Successor delegate function is not a monotonically increasing one.");
                }

                // Covers a successor that jumps over Max. For [1..5] with x+3 the enumerator
                // yields 1 and 4, then 7 exceeds 5 and enumeration ends.
                if (next.CompareTo(_to) > 0)
                    return false;

                _current = next;
                return true;
            }

            public void Reset()
            {
                if (_to.CompareTo(_range.Max) != 0 || _from.CompareTo(_range.Min) != 0)
                    throw new InvalidOperationException("The collection was modified after the enumerator was created.");

                _isReset = true;
            }

            public object Current { get { return ((IEnumerator<E>)this).Current; } }

            #endregion
        }

        #endregion
    }
}
