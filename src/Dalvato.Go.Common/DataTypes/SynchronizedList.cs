using System.Collections;
using System.Collections.Generic;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A list shared between threads: every change runs under one lock, and enumeration runs over
    /// a copy taken under that lock.
    /// </summary>
    public class SynchronizedList<T> : IEnumerable<T>
    {
        protected readonly object _listSynchronization = new object();

        /// <summary>
        /// The list itself; derived classes that use it directly take the lock themselves.
        /// </summary>
        protected List<T> InternalList { get; } = new List<T>();

        public int Count
        {
            get
            {
                lock (_listSynchronization)
                    return InternalList.Count;
            }
        }

        public void Add(T item)
        {
            lock (_listSynchronization)
                InternalList.Add(item);
        }

        /// <summary>
        /// Adds the item unless it is already in the list.
        /// </summary>
        /// <returns>True if the item was added.</returns>
        public virtual bool Introduce(T item)
        {
            lock (_listSynchronization)
            {
                if (InternalList.Contains(item))
                    return false;
                InternalList.Add(item);
                return true;
            }
        }

        public virtual bool Remove(T item)
        {
            lock (_listSynchronization)
                return InternalList.Remove(item);
        }

        public virtual void Clear()
        {
            lock (_listSynchronization)
                InternalList.Clear();
        }

        public List<T> ToList()
        {
            lock (_listSynchronization)
                return new List<T>(InternalList);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
