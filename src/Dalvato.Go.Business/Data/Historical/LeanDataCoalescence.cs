/*
 * Keeps one snapshot of historical resource values keyed by resource coordinates, together with
 * its timestamp, type and hierarchy, and takes a per-instance lock around every dictionary access.
 * Keys enter only through Add, which refuses duplicates. The indexer setter only overwrites
 * existing keys, and ClearResources resets every value to Void while keeping the keys. The two
 * CreateSynchronousBased factories depend on this: they clone a source snapshot, clear it, then
 * write one computed value per resource, either a differential of two snapshots or an operation
 * over a series of snapshots. LeanDataQueryArguments bundles the inputs of a query over a lean
 * hierarchy.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Data.Historical
{
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
    public class LeanDataCoalescence : IHistoricalCoalescence, IDeepCloneable<IHistoricalCoalescence>, IDeepCloneable<LeanDataCoalescence>, IComparable<LeanDataCoalescence>
    {
        private readonly Object _sync = new Object();
        private Dictionary<ResourceCoordinates, HistoricalResourceValue> _resourceValues = new Dictionary<ResourceCoordinates, HistoricalResourceValue>();

        #region Factory Methods

        public static LeanDataCoalescence Create(IGeneralHierarchy hierarchy, DateTime baseTimeStamp,
                                                 CoalescenceType type)
        {
            return new LeanDataCoalescence
            {
                Timestamp = baseTimeStamp,
                Type = type,
                Hierarchy = hierarchy
            };
        }

        public static LeanDataCoalescence CreateError(IGeneralHierarchy hierarchy, DateTime timestamp)
        {
            return new LeanDataCoalescence
            {
                Timestamp = timestamp,
                Type = CoalescenceType.ContextChange,
                Hierarchy = hierarchy,
                FatalError = true
            };
        }

        /// <summary>
        /// The result keeps second's timestamp and type. When the clone is a LeanDataCoalescence,
        /// resources whose coordinates were not keys in second are not written.
        /// </summary>
        public static IHistoricalCoalescence CreateSynchronousBased(
            IReadOnlyList<IGeneralResource> resources, IHistoricalCoalescence first,
            IHistoricalCoalescence second, HistoricalResourceDifferential differential)
        {
            var result = second.DeepClone();
            result.ClearResources();

            foreach (var resource in resources)
            {
                var coordinates = resource.Coordinates;
                var left = first[coordinates];
                var right = second[coordinates];
                result[coordinates] = differential(resource, left, right);
            }

            return result;
        }

        /// <summary>
        /// Null or empty input gives null. The last snapshot serves as the template, and each
        /// resource's operation receives its value from every snapshot, paired with that snapshot's
        /// timestamp, in list order.
        /// </summary>
        public static IHistoricalCoalescence CreateSynchronousBased(IReadOnlyList<IGeneralResource> resources,
                                                                    IList<IHistoricalCoalescence> coalescences,
                                                                    HistoricalResourceOperation operation)
        {
            var relevantCoalescences = coalescences?.ToList();
            if (relevantCoalescences == null || relevantCoalescences.Count == 0)
            {
                return null;
            }

            var result = relevantCoalescences.Last().DeepClone();
            result.ClearResources();

            foreach (var resource in resources)
            {
                var coordinates = resource.Coordinates;
                var values =
                    relevantCoalescences
                        .Select(c => new Pair<DateTime, HistoricalResourceValue>(c.Timestamp, c[coordinates])).ToList();
                var computation = operation(resource, values);
                result[coordinates] = computation;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Returns false and changes nothing if the key already exists. Otherwise Timestamp moves
        /// to the given time, so after several adds it holds the time of the last one.
        /// </summary>
        public bool Add(ResourceCoordinates coordinates, HistoricalResourceValue value, DateTime timestamp)
        {
            lock (_sync)
            {
                if (_resourceValues.ContainsKey(coordinates))
                {
                    return false;
                }

                HasData = true;
                Timestamp = timestamp;
                _resourceValues[coordinates] = value;

                return true;
            }
        }

        public void ClearResources()
        {
            lock (_sync)
            {
               foreach (var pair in _resourceValues.Keys.ToReadOnlyList())
               {
                   _resourceValues[pair] = HistoricalResourceValue.Void;
               }
            }
        }

        /// <summary>
        /// Orders by HighPrecisionEarliestTimestamp and breaks ties by Type; any instance sorts
        /// after null.
        /// </summary>
        public int CompareTo(LeanDataCoalescence other)
        {
            if (other == null)
            {
                return 1;
            }

            var result = HighPrecisionEarliestTimestamp.CompareTo(other.HighPrecisionEarliestTimestamp);
            return result != 0 ? result : Type.CompareTo(other.Type);
        }

        public bool ContainsValue(ResourceCoordinates coordinates)
        {
            lock (_sync)
            {
                return _resourceValues.ContainsKey(coordinates);
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, including _sync, so the clone shares the original's
        /// lock object. Only the dictionary is replaced by a copy, so adding keys to one does not
        /// affect the other.
        /// </summary>
        public LeanDataCoalescence DeepClone()
        {
            lock (_sync)
            {
                var result = (MemberwiseClone() as LeanDataCoalescence)!;
                result._resourceValues = new Dictionary<ResourceCoordinates, HistoricalResourceValue>(_resourceValues);
                return result;
            }
        }

        /// <summary>
        /// A null source does nothing. A coordinate is filled only when its current entry's Value
        /// is null and the source returns a non-null value.
        /// </summary>
        public void FillEmptyValuesWith(LeanDataCoalescence source, IEnumerable<ResourceCoordinates> coordinates)
        {
            if (source == null)
            {
                return;
            }

            foreach (var coordinate in coordinates)
            {
                if (this[coordinate]?.Value == null)
                {
                    var value = source[coordinate];
                    if (value is not null)
                    {
                        // Add keeps the current timestamp; if the key already holds a value with a
                        // null Value, the entry is overwritten through the indexer instead.
                        if (!Add(coordinate, value, Timestamp))
                        {
                            this[coordinate] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the coordinates and always reports the device as present and OK.
        /// </summary>
        public HistoricalDeviceValue this[DeviceCoordinates coordinates]
            => new()
            {
                Historical = HistoricalStatus.Present,
                External = DeviceStatus.Ok
            };

        public HistoricalResourceValue this[ResourceCoordinates coordinates]
        {
            get
            {
                lock (_sync)
                {
                    HistoricalResourceValue result;
                    // A missing key reads as HistoricalResourceValue.Void rather than null.
                    return _resourceValues.TryGetValue(coordinates, out result)
                        ? result
                        : HistoricalResourceValue.Void;
                }
            }

            set
            {
                lock (_sync)
                {
                    // Unknown keys are ignored without any error; Add is the only way to create an
                    // entry.
                    if (_resourceValues.ContainsKey(coordinates))
                    {
                        _resourceValues[coordinates] = value;
                    }
                }
            }
        }

        public HistoricalContextChangeValue ContextChange { get; }

        public string DebuggerDisplay => $"{Timestamp} {Type} {_resourceValues.Count}";

        public bool FatalError { get; private set; }

        public bool HasData { get; private set; }

        public IGeneralHierarchy Hierarchy { get; private set; }

        /// <summary>
        /// Returns true as soon as any of the given coordinates has an entry; the sequence is
        /// enumerated while the lock is held.
        /// </summary>
        public bool HasResourceDataOn(IEnumerable<ResourceCoordinates> filtered)
        {
            lock (_sync)
            {
                return filtered.Any(c => _resourceValues.ContainsKey(c));
            }
        }

        public int Id { get; }

        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Set from outside: Add does not update it, unlike Timestamp, and CompareTo sorts by it.
        /// </summary>
        public DateTime HighPrecisionEarliestTimestamp { get; set; }

        public CoalescenceType Type { get; private set; }

        IHistoricalCoalescence IDeepCloneable<IHistoricalCoalescence>.DeepClone()
        {
            return DeepClone();
        }
    }

    public class LeanDataQueryArguments
    {
        private Func<bool> _endingCondition;

        /// <summary>
        /// Lazily defaults to a condition that always returns false, so a query without one never
        /// ends early.
        /// </summary>
        public Func<bool> EndingCondition
        {
            get => _endingCondition ?? (_endingCondition = () => false);
            set => _endingCondition = value;
        }

        public LeanHierarchy Hierarchy { get; set; }

        public bool LoadVariations { get; set; }

        public HistoricalDataProfile Profile { get; set; }

        public TimeInterval QueryInterval { get; set; }

        public TimeSpan SynchronousStep { get; set; }

        public TimeSpan VariationAggregationStep { get; set; }
    }
}
