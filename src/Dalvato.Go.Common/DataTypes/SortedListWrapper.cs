using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Wrapper around the .NET SortedList with default to <see cref="IList{T}"/> implementation and define our own <see cref="ConflictPolicy"/>
    /// </summary>
    /// <typeparam name="T">The type of value to store in the list -- must be <see cref="IComparable{T}"/></typeparam>
    public sealed class SortedListWrapper<T> : IList<T> where T : IComparable<T>
    {
        /// <summary>
        /// The wrapped <see cref="System.Collections.Generic.SortedList{TKey,TValue}"/>
        /// </summary>
        private readonly SortedList<T, T> _baseList;

        /// <summary>
        /// Gets or sets the policy to take relative to conflicts (i.e when the item already in list is a duplicate)
        /// </summary>
        public ConflictPolicy OnConflict { get; set; }

        /// <summary>
        /// Object used to serialize access to the internal list
        /// </summary>
        private readonly object _synchRoot = new object();
 
        /// <summary>
        /// Creates a new instance of <see cref="SortedListWrapper{T}"/> with default as default for storing elements of type <typeparamref name="T"/> 
        /// </summary>
        public SortedListWrapper()
        {
            // SortedList is keyed and valued by the same item, so equal items by CompareTo are
            // treated as one entry.
            lock (_synchRoot)
            {
                _baseList = new SortedList<T, T>();
            }
        }

        /// <summary>
        /// Adds <paramref name="item"/> at his ordered position in the list
        /// </summary>
        /// <param name="item">The element to add</param>
        /// <exception cref="ArgumentNullException">Thrown if the item is null</exception>
        /// <exception cref="ArgumentException">Thrown if <paramref name="item"/> is duplicate and <see cref="OnConflict"/> is <see cref="ConflictPolicy.Throw"/></exception>
        /// <exception cref="ArgumentOutOfRangeException">Occurs if <see cref="OnConflict"/> is not a valid policy</exception>
        public void Add(T item)
        {
            // The null check sits inside the lock only for uniformity; SortedList would otherwise
            // throw on a null key itself.
            lock (_synchRoot)
            {
                if (item == null)
                {
                    throw new ArgumentNullException(nameof(item));
                }

                // Duplicates are decided by CompareTo returning zero, not by Equals.
                if (!_baseList.ContainsKey(item))
                {
                    _baseList.Add(item, item);
                    return;
                }

                switch (OnConflict)
                { 
                    // If the item is a duplicate and the configuration is set to throw on duplicates, throw
                    case ConflictPolicy.Throw:
                        throw new ArgumentException("An element with the same key already exists.", nameof(item));

                    // If the current item is already a duplicate and it should be kept, remove the current item and add the new value
                    case ConflictPolicy.KeepLast:
                        // Remove then Add replaces the stored instance, which matters when items
                        // compare equal but differ in other fields.
                        _baseList.Remove(item);
                        _baseList.Add(item, item);
                        return;

                    // If the item is a duplicate but the policy is to ignore duplicates, do nothing
                    case ConflictPolicy.Ignore:
                        return;
                    // Reached when OnConflict holds a value cast from an integer outside the
                    // defined policies.
                    default:
                        throw new ArgumentOutOfRangeException(nameof(OnConflict));
                }
            }
        }

        /// <summary>
        /// Adds a list of items one by one
        /// </summary>
        /// <param name="items">The elements to add</param>
        public void AddRange(IEnumerable<T> items)
        {
            // Holding the lock across the whole loop keeps other threads from interleaving; a
            // throw midway leaves the earlier items added.
            lock (_synchRoot)
            {
                foreach (var item in items)
                {
                    // Re-entering the lock inside Add is allowed because Monitor locks are
                    // reentrant on the same thread.
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Removes all items from the list
        /// </summary>
        public void Clear()
        {
            lock (_synchRoot)
            {
                _baseList.Clear();
            }
        }

        /// <summary>
        /// Checks if the given <paramref name="item"/> is in the list
        /// </summary>
        /// <param name="item">The element to check</param>
        /// <returns>True if the list contains the searched element</returns>
        /// <exception cref="ArgumentNullException">Thrown if the parameter is null</exception>
        public bool Contains(T item)
        {
            lock (_synchRoot)
            {
                if (item == null)
                {
                    throw new ArgumentNullException(nameof(item));
                }

                return _baseList.ContainsKey(item);
            }
        }

        /// <summary>
        /// Copies the elements starting at the beginning of the list in <paramref name="array"/> at <paramref name="arrayIndex"/>
        /// </summary>
        /// <param name="array">The target array</param>
        /// <param name="arrayIndex">The index at which the copy of the item should start</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_synchRoot)
            {
                _baseList.Keys.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Number of items in the list
        /// </summary>
        public int Count
        {
            get
            {
                lock (_synchRoot)
                {
                    return _baseList.Count;
                }
            }
        }

        /// <summary>
        /// Returns false, the list is read/write
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Copy enumerator to interface
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // Non-generic enumeration goes through the locked generic one so both share the same
            // behaviour.
            return ((IEnumerable<T>) this).GetEnumerator();
        }

        /// <summary>
        /// Copy enumerator to interface
        /// </summary>
        /// <returns>Typed enumerator</returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            lock (_synchRoot)
            {
                // The lock covers only creating the enumerator; iterating while another thread
                // modifies the list throws InvalidOperationException from SortedList.
                return _baseList.Keys.GetEnumerator();
            }
        }

        /// <summary>
        /// Gets the index of the given item in the list
        /// </summary>
        /// <param name="item">The item to retreive the index for</param>
        /// <returns>The position of the item in the list (zero based)</returns>
        public int IndexOf(T item)
        {
            lock (_synchRoot)
            {
                // Returns -1 when the item is absent.
                return _baseList.Keys.IndexOf(item);
            }
        }

        /// <summary>
        /// The index is ignored because order is fixed by comparison; the item lands at its sorted
        /// position.
        /// </summary>
        public void Insert(int index, T item)
        {
            Add(item);
        }

        public bool Remove(T item)
        {
            lock (_synchRoot)
            {
                if (item == null)
                {
                    throw new ArgumentNullException(nameof(item));
                }

                // Returns false without throwing when the item is absent.
                return _baseList.Remove(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_synchRoot)
            {
                // Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
                _baseList.RemoveAt(index);
            }
        }

        public T this[int index]
        {
            get
            {
                lock (_synchRoot)
                {
                    return _baseList.Keys[index];
                }
            }

            set
            {
                // The two calls take the lock separately, so another thread can act between the
                // removal and the add; the new value goes to its sorted position, not necessarily
                // index.
                RemoveAt(index);
                Add(value);
            }
        }
    }
}
