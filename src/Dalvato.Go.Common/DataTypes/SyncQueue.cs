using System;
using System.Collections.Generic;
using System.Threading;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A queue whose items are handed, one at a time and in order, to an action on a background
    /// thread. Once an item arrives the thread waits <see cref="PreBurstSafetyTimeout"/> so that a
    /// burst can gather, then works the burst off, sleeping <see cref="IntraBurstSleepTime"/>
    /// between items.
    /// </summary>
    public class SyncQueue<T>
    {
        private readonly Action<T> _action;
        private readonly LinkedList<T> _items = new LinkedList<T>();
        private readonly object _synchronization = new object();
        private Thread _thread;
        private bool _stopping;
        private bool _processPendingOnStop;

        public SyncQueue(Action<T> action)
        {
            _action = action;
        }

        public TimeSpan IntraBurstSleepTime { get; set; }

        public TimeSpan PreBurstSafetyTimeout { get; set; }

        /// <summary>
        /// When set, an item that compares equal to one still waiting takes that one's place
        /// instead of queuing behind it.
        /// </summary>
        public Func<T, T, bool> IdempotentComparison { get; set; }

        /// <summary>
        /// Items waiting, including the one being worked on.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_synchronization)
                    return _items.Count;
            }
        }

        public void Enqueue(T item)
        {
            lock (_synchronization)
            {
                if (IdempotentComparison != null)
                {
                    // The head may be in the hands of the action already, so it is never replaced.
                    for (LinkedListNode<T> node = _items.First?.Next; node != null; node = node.Next)
                    {
                        if (IdempotentComparison(node.Value, item))
                        {
                            node.Value = item;
                            return;
                        }
                    }
                }
                _items.AddLast(item);
                Monitor.PulseAll(_synchronization);
            }
        }

        public void Start()
        {
            lock (_synchronization)
            {
                if (_thread != null)
                    return;
                _stopping = false;
                _thread = new Thread(Run) { IsBackground = true, Name = "SyncQueue<" + typeof(T).Name + ">" };
                _thread.Start();
            }
        }

        /// <summary>
        /// Stops the background thread; with <paramref name="processPending"/> the items still
        /// waiting are worked off first, otherwise they are dropped.
        /// </summary>
        public void Stop(bool processPending)
        {
            Thread thread;
            lock (_synchronization)
            {
                thread = _thread;
                if (thread == null)
                    return;
                _stopping = true;
                _processPendingOnStop = processPending;
                if (!processPending)
                    _items.Clear();
                Monitor.PulseAll(_synchronization);
            }
            if (thread != Thread.CurrentThread)
                thread.Join();
            lock (_synchronization)
                _thread = null;
        }

        private void Run()
        {
            while (true)
            {
                lock (_synchronization)
                {
                    while (_items.Count == 0)
                    {
                        if (_stopping)
                            return;
                        Monitor.Wait(_synchronization);
                    }
                    DateTime burstStart = DateTime.UtcNow + PreBurstSafetyTimeout;
                    while (!_stopping)
                    {
                        TimeSpan left = burstStart - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            break;
                        Monitor.Wait(_synchronization, left);
                    }
                }

                while (true)
                {
                    T item;
                    lock (_synchronization)
                    {
                        if (_items.Count == 0 || (_stopping && !_processPendingOnStop))
                            break;
                        item = _items.First.Value;
                    }

                    try
                    {
                        _action(item);
                    }
                    catch (Exception)
                    {
                        // A failing item must not stop the items behind it.
                    }

                    lock (_synchronization)
                    {
                        if (_items.Count > 0)
                            _items.RemoveFirst();
                    }

                    if (IntraBurstSleepTime > TimeSpan.Zero)
                        Thread.Sleep(IntraBurstSleepTime);
                }
            }
        }
    }
}
