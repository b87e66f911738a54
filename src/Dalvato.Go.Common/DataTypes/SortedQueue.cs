using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A queue kept in the items' own order: <see cref="Peek"/> gives the least item. Items whose
    /// order changes while queued are put back in order by <see cref="Sort"/>. Not synchronized.
    /// </summary>
    public sealed class SortedQueue<T> : IEnumerable<T> where T : IComparable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count => _items.Count;

        /// <summary>Adds the item after the items that do not come after it.</summary>
        public void Enqueue(T item)
        {
            var index = _items.FindLastIndex(i => i.CompareTo(item) <= 0);
            _items.Insert(index + 1, item);
        }

        public T Peek()
        {
            if (_items.Count == 0)
            {
                throw new InvalidOperationException("The queue is empty.");
            }

            return _items[0];
        }

        public T Dequeue()
        {
            var item = Peek();
            _items.RemoveAt(0);
            return item;
        }

        public bool Contains(T item) => _items.Contains(item);

        public bool Remove(T item) => _items.Remove(item);

        public void Clear() => _items.Clear();

        /// <summary>Puts the items back in order (stable).</summary>
        public void Sort()
        {
            var sorted = new List<T>(_items);
            _items.Clear();
            foreach (var item in sorted)
            {
                Enqueue(item);
            }
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
