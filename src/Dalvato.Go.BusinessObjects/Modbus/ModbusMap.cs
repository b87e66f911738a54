using Dalvato.Go.BusinessObjects.Ids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.BusinessObjects.Modbus
{
    /// <summary>
    ///     Represents a series of SlaveResources actually defined as a map in order to easily perform value retrieval operations
    ///     and even ordered querying, which is efficient.
    /// </summary>
    public class ModbusMap : IList<SlaveResource>
    {
        /// <summary>
        ///     Represents an aggregation strategy for multi-coordinate grouped resources.
        /// </summary>
        public delegate ValueAccessFeedback AggregatorDelegate(IList<ValueAccessFeedback> values);

        /// <summary>
        /// Takes only Ok readings and ignores failed ones: the result is 1 if any of them is above
        /// zero, otherwise 0. So an empty list, or one where every reading failed, yields 0 with
        /// outcome Ok.
        /// </summary>
        public static readonly AggregatorDelegate ForgivingAggregator = values =>
        {
            bool allZeroes = !values
                .Where(f => f.Outcome == ValueAccessOutcome.Ok)
                .Select(f => f.Value)
                .Any(v => v > 0);

            if (allZeroes)
            {
                return new ValueAccessFeedback(0m);
            }

            return new ValueAccessFeedback(1);
        };

        /// <summary>
        /// Requires every reading to be Ok; otherwise the worst outcome wins in this order:
        /// Inexistent, Offline, DataAcquisitionStopped, NoLink, NoValue.
        /// </summary>
        public static readonly AggregatorDelegate HarshAggregator = values =>
        {
            bool allOk = values.All(f => f.Outcome == ValueAccessOutcome.Ok);

            if (allOk)
            {
                // With every reading Ok, the result collapses to 1 if any value is above zero,
                // otherwise 0.
                bool allZeroes = !values
                    .Select(f => f.Value)
                    .Any(v => v > 0);

                if (allZeroes)
                {
                    return new ValueAccessFeedback(0m);
                }

                return new ValueAccessFeedback(1);
            }

            bool anyInexistent = values.Any(f => f.Outcome == ValueAccessOutcome.Inexistent);

            if (anyInexistent)
            {
                return new ValueAccessFeedback(ValueAccessOutcome.Inexistent);
            }

            bool anyOffline = values.Any(f => f.Outcome == ValueAccessOutcome.Offline);

            if (anyOffline)
            {
                return new ValueAccessFeedback(ValueAccessOutcome.Offline);
            }

            bool anyNoInformation = values.Any(f => f.Outcome == ValueAccessOutcome.DataAcquisitionStopped);

            if (anyNoInformation)
            {
                return new ValueAccessFeedback(ValueAccessOutcome.DataAcquisitionStopped);
            }

            bool anyNotAttached = values.Any(f => f.Outcome == ValueAccessOutcome.NoLink);

            if (anyNotAttached)
            {
                return new ValueAccessFeedback(ValueAccessOutcome.NoLink);
            }

            bool anyNoValue = values.Any(f => f.Outcome == ValueAccessOutcome.NoValue);

            if (anyNoValue)
            {
                return new ValueAccessFeedback(ValueAccessOutcome.NoValue);
            }

            // Reached when no reading is Ok or any of the outcomes listed, for example Error; the
            // result is 0 with outcome Ok.
            return new ValueAccessFeedback(0m);
        };

        /// <summary>
        ///     Represents a Fetch operation.
        /// </summary>
        public delegate Dictionary<ElementCoordinates, ValueAccessFeedback> FetcherDelegate(IList<ElementCoordinates> coordinates);

        /// <summary>
        ///     Represents the processing of a Dm protocol request.
        /// </summary>
        public delegate byte[] TunnellingDelegate(byte[] requestBytes);

        /// <summary>
        ///     Represents a Write operation.
        /// </summary>
        public delegate Dictionary<ElementCoordinates, ValueAccessOutcome> WriterDelegate(IDictionary<ElementCoordinates, decimal> values);

        private readonly object _listSynchronization = new();
        private AggregatorDelegate _aggregator;
        private FetcherDelegate _fetcher;
        private List<SlaveResource> _internalList;
        private WriterDelegate _writer;
        private TunnellingDelegate _dmPro;

        public AggregatorDelegate Aggregator
        {
            get
            {
                // Without an explicit aggregator, ForgivingAggregator is stored and used.
                return _aggregator ?? (_aggregator = ForgivingAggregator);
            }
            set
            {
                _aggregator = value;
            }
        }

        public FetcherDelegate Fetcher
        {
            get
            {
                // The default fetcher returns nothing, so a read gives every resource an empty
                // list to aggregate.
                return _fetcher ?? (_fetcher = delegate
                {
                    return new Dictionary<ElementCoordinates, ValueAccessFeedback>();
                });
            }
            set
            {
                _fetcher = value;
            }
        }

        public TunnellingDelegate DmProRequest
        {
            get
            {
                // The default tunnel answers every request with an empty byte array.
                return _dmPro ?? (_dmPro = delegate
                {
                    return Array.Empty<byte>();
                });
            }
            set
            {
                _dmPro = value;
            }
        }

        /// <summary>
        ///     Gets a value which indicates whether there are or not any existing data collisions between any resources in the
        ///     map.
        /// </summary>
        public bool IsOk => !GetCollisions().Any();

        public WriterDelegate Writer
        {
            get
            {
                // The default writer returns an empty dictionary, so Write then fails on the
                // [coordinates] lookup with a KeyNotFoundException.
                return _writer ?? (_writer = delegate
                {
                    return new Dictionary<ElementCoordinates, ValueAccessOutcome>();
                });
            }
            set
            {
                _writer = value;
            }
        }

        /// <summary>
        ///     Adds a range of <see cref="SlaveResource"/> and reorders the list.
        /// </summary>
        public void AddRange(IEnumerable<SlaveResource> items)
        {
            lock (_listSynchronization)
            {
                InternalList.AddRange(items);
                // The list is re-sorted after every change; collision detection depends on that
                // order.
                Sort();
            }
        }

        /// <summary>
        ///     Gets the <see cref="Collision"/> list.
        /// </summary>
        public IEnumerable<Collision> GetCollisions()
        {
            // This is an iterator, so the lock is taken only once enumeration starts and is held
            // until enumeration finishes or the enumerator is disposed.
            lock (_listSynchronization)
            {
                // Check
                if (Count == 0)
                {
                    yield break;
                }

                // Sort
                Sort();

                // Define
                Collision current = null;

                // Iterate
                for (int i = 0; i < Count; i++)
                {
                    if (current == null)
                    {
                        current = new Collision(this[i]);
                    }
                    else if (current.CollidesWith(this[i]))
                    {
                        current.Items.Add(this[i]);
                    }
                    else
                    {
                        // Check
                        if (current.MakesSense)
                        {
                            yield return current;
                        }
                        current = new Collision(this[i]);
                    }
                }

                // Check
                if (current is not null && current.MakesSense)
                {
                    // Pass
                    yield return current;
                }
            }
        }

        /// <summary>
        ///     Reads the values of these <see cref="ModbusMap">resources</see>.
        /// </summary>
        public void ReadValues(IList<SlaveResource> resources)
        {
            // All coordinates of all resources go out in a single fetch call, and the results are
            // split per resource afterwards.
            List<ElementCoordinates> coordinates = resources.SelectMany(s => s.Coordinates).ToList();

            Dictionary<ElementCoordinates, ValueAccessFeedback> fetched = Fetcher(coordinates);

            foreach (SlaveResource slaveResource in resources)
            {
                List<ValueAccessFeedback> values = fetched
                    .Where(p => slaveResource.Coordinates.Contains(p.Key))
                    .Select(p => p.Value)
                    .ToList();

                // A single reading is passed through unchanged. Zero readings or several go to the
                // aggregator, so a resource the fetcher did not answer gets whatever the
                // aggregator makes of an empty list.
                ValueAccessFeedback aggregated = values.Count == 1 ? values[0] : Aggregator(values);

                slaveResource.Value = aggregated;
            }
        }

        /// <summary>
        ///     Tunnelling Dm protocol request to Simulation and retrieve its response...
        /// </summary>
        public byte[] TunnellingRequest(byte[] request)
        {
            return DmProRequest(request);
        }

        /// <summary>
        ///     Sorts this <see cref="ModbusMap"/> (thread-safe).
        /// </summary>
        public void Sort()
        {
            lock (_listSynchronization)
            {
                InternalList.Sort();
            }
        }

        /// <summary>
        ///     Writes a value to an individual <see cref="SlaveResource"/> of this collection.
        /// </summary>
        public ValueAccessOutcome Write(SlaveResource slaveResource, decimal value)
        {
            // Check
            if (slaveResource == null)
            {
                return ValueAccessOutcome.Error;
            }

            // Check
            if (!Contains(slaveResource))
            {
                return ValueAccessOutcome.Error;
            }

            // Check
            if (slaveResource.Coordinates.Length != 1)
            {
                return ValueAccessOutcome.Error;
            }

            // Filter
            ElementCoordinates coordinates = slaveResource.Coordinates.First();

            // Request
            ValueAccessOutcome outcome = Writer(
                new Dictionary<ElementCoordinates, decimal>
                {
                    {coordinates, value}
                })[coordinates];

            // Assess value
            slaveResource.Value = outcome == ValueAccessOutcome.Ok ? new ValueAccessFeedback(value) : new ValueAccessFeedback(outcome);

            // Pass through
            return outcome;
        }

        /// <summary>
        ///     Represents a group of colliding <see cref="SlaveResource">slave resources</see>.
        /// </summary>
        public class Collision
        {
            private List<SlaveResource> _items;

            public Collision(SlaveResource seed)
            {
                _items = new List<SlaveResource> { seed };
            }

            public List<SlaveResource> Items => _items ?? (_items = new List<SlaveResource>());
            /// <summary>
            /// A group counts as a collision only when it holds two or more resources.
            /// </summary>
            public bool MakesSense => Items.Count >= 2;

            /// <summary>
            ///     Indicates whether this data block collides with another.
            /// </summary>
            public bool CollidesWith(SlaveResource other)
            {
                return Items.Any(r => r.CollidesWith(other));
            }
        }
        #region IList

        /// <summary>
        ///     Removes an item.
        /// </summary>
        public virtual bool Remove(SlaveResource item)
        {
            lock (_listSynchronization)
            {
                return InternalList.Remove(item);
            }
        }

        /// <summary>
        ///     Clears the collection.
        /// </summary>
        public virtual void Clear()
        {
            lock (_listSynchronization)
            {
                InternalList.Clear();
            }
        }

        /// <summary>
        ///     Gets the index of the specified item.
        /// </summary>
        public int IndexOf(SlaveResource item)
        {
            // Deliver
            return InternalList.IndexOf(item);
        }

        /// <summary>
        ///     Inserts an item.
        /// </summary>
        public void Insert(int index, SlaveResource item)
        {
            lock (_listSynchronization)
            {
                InternalList.Insert(index, item);
                // Because of the re-sort, the item may not stay at the index it was inserted at.
                Sort();
            }
        }

        /// <summary>
        ///     Removes at the specified index.
        /// </summary>
        public void RemoveAt(int index)
        {
            lock (_listSynchronization)
            {
                InternalList.RemoveAt(index);
                Sort();
            }
        }

        /// <summary>
        ///     Gets or sets the <see cref="SlaveResource"/> at the specified index.
        /// </summary>
        public SlaveResource this[int index]
        {
            get
            {
                lock (_listSynchronization)
                {
                    return InternalList[index];
                }
            }

            set
            {
                lock (_listSynchronization)
                {
                    InternalList[index] = value;

                    // After assignment the list is re-sorted, so the same index may afterwards
                    // return a different resource.
                    Sort();
                }
            }
        }

        /// <summary>
        ///     Adds the specified item.
        /// </summary>
        public void Add(SlaveResource item)
        {
            lock (_listSynchronization)
            {
                // Check
                if (InternalList.Contains(item))
                {
                    // Adding a resource that is already present does nothing. Contains uses the
                    // list's equality, which is reference equality unless SlaveResource overrides
                    // Equals.
                    return;
                }

                // Do add
                InternalList.Add(item);

                // Reorder
                Sort();
            }
        }

        /// <summary>
        ///     Determines whether this collection contains the specified item.
        /// </summary>
        public bool Contains(SlaveResource item)
        {
            lock (_listSynchronization)
            {
                // Deliver
                return InternalList.Contains(item);
            }
        }

        /// <summary>
        ///     Copies to the specified array and index.
        /// </summary>
        public void CopyTo(SlaveResource[] array, int index)
        {
            lock (_listSynchronization)
            {
                InternalList.CopyTo(array, index);
            }
        }

        /// <summary>
        ///     Gets the count.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_listSynchronization)
                {
                    return InternalList.Count;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is read only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        ///     Gets the generic enumerator.
        /// </summary>
        public IEnumerator<SlaveResource> GetEnumerator()
        {
            // The lock covers only creating the enumerator; iterating afterwards is not protected,
            // and a concurrent change makes the List enumerator throw.
            lock (_listSynchronization)
            {
                return InternalList.GetEnumerator();
            }
        }

        /// <summary>
        ///     Gets the enumerator
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            lock (_listSynchronization)
            {
                return ((System.Collections.IEnumerable)InternalList).GetEnumerator();
            }
        }
        #endregion

        #region Local

        private List<SlaveResource> InternalList
        {
            get
            {
                lock (_listSynchronization)
                {
                    return _internalList ?? (_internalList = new List<SlaveResource>());
                }
            }
        }
        #endregion
    }
}
