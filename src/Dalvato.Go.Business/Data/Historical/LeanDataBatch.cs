using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Profiles;

namespace Dalvato.Go.Business.Data.Historical;

/// <summary>
/// Storage of proto-coalescences which will eventually lead to one or many coalescences to return.
/// This instance intervenes in the <see cref="LeanDataSycnQueryingProcesss.AggregationStage"/>.
/// </summary>
/// <remarks>
/// A <see cref="LeanDataBatch"/> bears to <see cref="LeanDataCoalescence"/> the same kind of relationship 
/// as <see cref="ICollection{T}"/> to <see langword="T"/>. The most important methods which should be taken into account are :
/// <see cref="AddSync"/>, <see cref="AddVariation"/> and <see cref="GetSorted"/>.
/// </remarks>
public class LeanDataBatch
{
    /// <summary>
    /// Internal storage of synchronous <see cref="LeanDataCoalescence"/>.
    /// </summary>
    private readonly SortedDictionary<DateTime, LeanDataCoalescence> _syncCoalescences      = new SortedDictionary<DateTime, LeanDataCoalescence>();
    
    /// <summary>
    /// Internal storage of variation <see cref="LeanDataCoalescence"/>.
    /// </summary>
    private readonly SortedDictionary<DateTime, LeanDataCoalescence> _variationCoalescences = new SortedDictionary<DateTime, LeanDataCoalescence>();
    
    /// <summary>
    /// Constructs a batch based on the querying arguments as defined by the running <see cref="LeanDataRequest"/>.
    /// </summary>
    /// <param name="args">The arguments required for the querying process.</param>
    public LeanDataBatch(LeanDataQueryArguments args)
    {
        Args = args;
    }
    
    /// <summary>
    /// The arguments used for the building of this batch.
    /// </summary>
    public LeanDataQueryArguments Args { get; set; }

    /// <summary>
    /// The current synchronous 'hot' coalescence, i.e. the one where values are being added right now. This one should be used for performance reasons.
    /// </summary>
    public LeanDataCoalescence? CurrentSync { get; set; } = null;

    /// <summary>
    /// The current variations 'hot' coalescence, i.e. the one where values are being added right now. This one should be used for performance reasons.
    /// </summary>
    public LeanDataCoalescence? CurrentVariations { get; set; } = null;

    /// <summary>
    /// Adds a shunk of data in the synchronous coalescences to be built.
    /// Along the lifetime of these synchronous coalescences, they will possess the property of being prorotypical
    /// for variations between synchronous timestamps.
    /// </summary>
    /// <param name="rc">The precise resource coordinates concerned by the value.</param>
    /// <param name="v">The unpacked value.</param>
    /// <param name="preciseTimestamp">Any precise timestamp from which the coalescence associated with the respective synchronous step will be computed.</param>
    public void AddSync(ResourceCoordinates rc, HistoricalResourceValue v, DateTime preciseTimestamp)
    {
        // Get or create sync coalescence for the given timestamp
        var syncTimestamp     = preciseTimestamp.TrimToDailyIncrement(Args.SynchronousStep);
        
        // Values are grouped per synchronous step, so several precise timestamps within one step
        // share a single coalescence.
        if (!_syncCoalescences.TryGetValue(syncTimestamp, out var coalescence))
        {
            coalescence = LeanDataCoalescence.Create(Args.Hierarchy, syncTimestamp, CoalescenceType.SynchronousBased);
            // The first precise timestamp added decides where this coalescence falls among
            // variation coalescences in GetSorted.
            coalescence.HighPrecisionEarliestTimestamp = preciseTimestamp; // to enable mixed sort with variation aggregation;
            _syncCoalescences.Add(syncTimestamp, coalescence);
        }

        coalescence.Add(rc, v, syncTimestamp);
    }
    
    /// <summary>
    /// Adds a shunk of data in the variations coalescences to be built.
    /// </summary>
    /// <param name="rc">The precise resource coordinates concerned by the value.</param>
    /// <param name="v">The unpacked value.</param>
    /// <param name="preciseTimestamp">Any precise timestamp from which the coalescence associated with the respective synchronous step will be computed.</param>
    public void AddVariation(ResourceCoordinates rc, HistoricalResourceValue v, DateTime preciseTimestamp)
    {
        // Find initial timestamp
        var initialTimestamp = preciseTimestamp.TrimToDailyIncrement(Args.VariationAggregationStep);
        // The check uses the trimmed timestamp, so a value whose step begins before the interval
        // is dropped even if its precise time lies inside it.
        if (!Args.QueryInterval.Contains(initialTimestamp))
            return; // this value does not fall within the interval, hence skip. We don't lose the information as we store it once within the respective timeframe.

        if (!_variationCoalescences.TryGetValue(initialTimestamp, out var coalescence))
        {
            // Unlike the synchronous case, the coalescence is stamped with the precise time, while
            // the dictionary is keyed by the trimmed step.
            coalescence = LeanDataCoalescence.Create(Args.Hierarchy, preciseTimestamp, CoalescenceType.VariationAggregation);
            coalescence.HighPrecisionEarliestTimestamp = preciseTimestamp;
            _variationCoalescences.Add(initialTimestamp, coalescence);
        }

        coalescence.Add(rc, v, initialTimestamp);
    }
    
    /// <summary>
    /// Returns the latest synchronously-produced coalescence.
    /// </summary>
    public LeanDataCoalescence? GetLastSync() => _syncCoalescences.Select(pair => pair.Value).LastOrDefault();

    /// <summary>
    /// Returns the latest asynchronously-produced coalescence.
    /// </summary>
    public LeanDataCoalescence? GetLastAsync() => _variationCoalescences.Select(pair => pair.Value).LastOrDefault();
    
    /// <summary>
    /// Returns an iterator over all coalescences added so far, in chronological order.
    /// </summary>
    public IEnumerable<LeanDataCoalescence> GetSorted()
    {
        var syncQueue = new Queue<LeanDataCoalescence>(_syncCoalescences.Select(pair => pair.Value));
        var variationQueue = new Queue<LeanDataCoalescence>(_variationCoalescences.Select(pair => pair.Value));
        
        // This merges two sorted queues; on equal timestamps, the variation coalescence goes
        // first.
        while (syncQueue.Count > 0 && variationQueue.Count > 0)
        {
            // Their order depends on the high-precision timestamps
            if (syncQueue.Peek().HighPrecisionEarliestTimestamp < variationQueue.Peek().HighPrecisionEarliestTimestamp)
                yield return syncQueue.Dequeue();
            else
                yield return variationQueue.Dequeue();
        }
        
        // If syncQueue has remaining items, yield them
        while (syncQueue.Count > 0)
            yield return syncQueue.Dequeue();
        
        // If variationQueue has remaining items, yield them
        while (variationQueue.Count > 0)
            yield return variationQueue.Dequeue();
    }
}
