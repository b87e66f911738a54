/*
 * Bounded FIFO over Queue<T>: once the count reaches the size, each Enqueue drops the oldest item
 * first, so with size 3, enqueuing a, b, c, d leaves b, c, d. It has no locking; callers must
 * synchronize.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common
{
    public class FixedSizeQueue<T>
    {
        private Queue<T> _queue;
        private int _queueSize;

        public FixedSizeQueue(int queueSize)
        {
            _queueSize = queueSize;
            _queue = new Queue<T>(queueSize);
        }

        public void Enqueue(T item)
        {
            if (_queue.Count >= _queueSize)
            {
                _queue.Dequeue();
            }

            _queue.Enqueue(item);
        }

        public T[] ToArray()
        {
            return _queue.ToArray();
        }
    }
}
