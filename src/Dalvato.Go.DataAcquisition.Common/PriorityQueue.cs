/*
 * Three FIFO queues indexed by the PriorityQueueLevel value cast to int. Dequeue scans from index
 * 0, so a lower-index level is always emptied before any higher one is touched. When every queue
 * is empty it returns default(T), which cannot be told apart from a stored default value. Both
 * operations lock the list.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common
{
    public class PriorityQueue<T>
    {
        private List<Queue<T>> _queues;
        private const int DefaultNumberOfLevels = 3;

        public PriorityQueue()
        {
            _queues = new List<Queue<T>>();
            for (int i = 0; i < DefaultNumberOfLevels; ++i)
            {
                _queues.Add(new Queue<T>());
            }
        }

        public void Enqueue(T item, PriorityQueueLevel level)
        {
            lock (_queues)
            {
                // A level whose value is outside 0 to 2 makes the List indexer throw
                // ArgumentOutOfRangeException.
                _queues[(int) level].Enqueue(item);
            }
        }

        public T Dequeue()
        {
            lock (_queues)
            {
                for (int i = 0; i < _queues.Count; ++i)
                {
                    if (_queues[i].Count != 0)
                    {
                        return _queues[i].Dequeue();
                    }
                }
            }
            return default(T);
        }
    }

}
