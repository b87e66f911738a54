using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Data.Historical;

/// <summary>
/// The main class of the hybrid (old ETHAS / lean ETOS) historical data system.
/// This class contains two sub-requests for both systems.
/// To this respect, it is an adapter for the purpose of retrival, pausing, starting, stopping etc.
/// <para>
/// Its capabilities for data retrieving are rendered extremely complex by reason the two sub-requests 
/// must preserve the semantic sense of continuity or discontinuity. For instance, ETHAS eliminates duplicates, 
/// while ETOS preserves them. If the same resource is produced by both sub-requests, then there must be
/// the very same duplicate. 
/// </para>
/// <para>
/// To run this form of request is to agree to the <see cref="DesignPatterns.PlantUML.Sequence.Hybrid_Historical_Request.request_sequence">request_sequence</see>.
/// </para>
/// </summary>
public class CompositeDataRequest : IHistoricalDataRequest, IDeepCloneable<CompositeDataRequest>
{
    #region Internal members
    
    private IGeneralHierarchy? _aggregatedHierarchy;
    
    private Nullable<TimeInterval> _lastInterval;
    
    private HistoricalDataRequestOptions? _options;
    private HistoricalDataProfile?        _profile;

    private enum WatershedPosition { Undecided, Before, After, Saddle };
    #endregion

    #region Public constructors

    /// <summary>
    /// Creates a new composite data request hybridizing the <see cref="LeanDataRequest"/> and the <see cref="HistoricalDataRequest"/> systems simultaneously.
    /// </summary>
    /// <param name="watershed">The watershed transition date between old and lean systems.</param>
    /// <param name="leanFinder">A finder which will select the resources at lean system scale.</param>
    /// <param name="leanRetriever">A function which will retrieve lean data coalescences.</param>
    /// <param name="oldSiteFinder">A finder which will select the resources at old system scale.</param>
    /// <param name="oldRetriever">A function which will retrieve old data coalescences.</param>
    /// <param name="endingCondition">A function which will indicate that one must suspend the data retrieval loop.</param>
    public CompositeDataRequest(DateTime watershed, ILeanDataFinder leanFinder, CoalescenceRetriever leanRetriever, 
        SiteFinder oldSiteFinder, CoalescenceRetriever oldRetriever, Func<bool> endingCondition)
    {
        Watershed = watershed;
        // The sub-requests read profile and options through getters on this instance, so both
        // always see the composite's current state.
        Lean = new LeanDataRequest(leanFinder, leanRetriever, () => this.BaseProfile, () => this.Options);
        Old = new HistoricalDataRequest(oldRetriever, oldSiteFinder, endingCondition, () => this.BaseProfile, () => this.Options);
        
    }
    
    private CompositeDataRequest(DateTime watershed, LeanDataRequest lean, HistoricalDataRequest legacy)
    {
        Watershed = watershed;
        Lean = lean;
        Old = legacy;
        // The cloned sub-requests read profile and options through getters on this clone.
        Lean.ProfileReferenceGetter = Old.ProfileReferenceGetter = () => this.BaseProfile;
        Lean.OptionsReferenceGetter = Old.OptionsReferenceGetter = () => this.Options;
    }
    
    #endregion

    #region Public properties
    
    /// <inheritdoc/>
    public IGeneralHierarchy AggregatedHierarchy
    {
        get
        {
            // Reading this property also records the current interval, so the cached hierarchy is
            // rebuilt only when the interval moves to another position relative to the watershed.
            var lastPosition = GetPosition(_lastInterval);
            var newPosition  = GetPosition(BaseProfile.Interval);
            _lastInterval = BaseProfile.Interval;
            
            if (lastPosition != newPosition)
                _aggregatedHierarchy = null;

            if (_aggregatedHierarchy is not null)
                return _aggregatedHierarchy;
            
            // When the interval spans the watershed and the old system has no resources, this
            // falls back to the lean hierarchy alone.
            _aggregatedHierarchy = newPosition switch
            {
                // 1. Retrieval since date fully after watershed -> keep only lean
                WatershedPosition.After 
                    => Lean.AggregatedHierarchy
                ,
                // 2. Retrieval until date fully before watershed 
                WatershedPosition.Before 
                    => Old.AggregatedHierarchy
                ,
                // 3. Saddle between both system
                WatershedPosition.Saddle when Old.AggregatedHierarchy.Resources().Any()   
                    => CompositeHierarchy.Compose(Lean.AggregatedHierarchy, Old.AggregatedHierarchy)
                ,
                // Triage: no old system or undecided retrieval time
                _ 
                    => Lean.AggregatedHierarchy
            };
            
            return _aggregatedHierarchy;
        }
    }
    
    /// <inheritdoc />
    public HistoricalDataProfile BaseProfile
    {
        get => _profile ??= GetProposedNewProfile();
        set
        {
            // Sub-requests use shared getters, so invalidating them is the only way their cached
            // profiles follow a change here.
            var profileChanged = !object.Equals(_profile, value);
            
            _profile = value ?? GetProposedNewProfile();
            if (profileChanged)
                Invalidate();
        }
    }
    
    /// <inheritdoc/>
    public HistoricalDataProfile ComputedProfile => Lean.ComputedProfile; // ETOS side is the precise one -> will always be custom and ignore options like downsampling 
    
    /// <inheritdoc/>
    public IEnumerable<DeviceCoordinates> DeviceSet => Lean.DeviceSet; // same
    
    /// <inheritdoc/>
    public Func<bool> EndingCondition => Lean.EndingCondition; // same
    
    /// <inheritdoc/>
    public bool IsRunning => Old.IsRunning || Lean.IsRunning; // running as soon as one is not termintated
    
    /// <inheritdoc/>
    public HistoricalDataRequestOptions Options
    {
        get => _options ??= new HistoricalDataRequestOptions { VariationsOnly = true };
        set
        {
            var optionsChanged = !object.Equals(_options, value);
            
            _options = value;
            if (optionsChanged)
                Invalidate();
        }
    }
    
    /// <inheritdoc/>
    public Int32 SynchronousSkip
    {
        get => Lean.SynchronousSkip;
        set
        {
            Lean.SynchronousSkip = value;
            Old.SynchronousSkip  = value;
        }
    }

    public Int32 Viewed => Old.Viewed + Lean.Viewed;
    
    #endregion
    
    #region Public members
    
    /// <summary>
    /// The clone copies profile and options, and its sub-requests read them from the clone.
    /// </summary>
    public CompositeDataRequest DeepClone() => new CompositeDataRequest(Watershed, (Lean as IDeepCloneable<LeanDataRequest>)?.DeepClone(), (Old as IDeepCloneable<HistoricalDataRequest>)?.DeepClone()) { _profile = _profile?.DeepClone(), _options = _options?.DeepClone() };
    
    /// <inheritdoc/>
    public IGeneralHierarchy? GetHierarchyAt(Int32 id) => Old.GetHierarchyAt(id) ?? Lean.GetHierarchyAt(id);
    
    /// <inheritdoc/>
    public void Invalidate() { _aggregatedHierarchy = null; Lean?.Invalidate(); Old?.Invalidate(); }

    /// <inheritdoc/>
    public void InvalidateOptions() { Lean?.InvalidateOptions(); Old?.InvalidateOptions();; }

    /// <inheritdoc/>
    /// <remarks>
    /// The pull frequency should be low as this is not a cached function.
    /// </remarks>
    public IHistoricalCoalescence? Last(Func<IHistoricalCoalescence, Boolean> condition) => Lean.Last(condition) ?? Old.Last(condition);

    /// <inheritdoc/>
    public IHistoricalCoalescence? Peek() => Old.Peek() ?? Lean.Peek();

    /// <inheritdoc/>
    public IHistoricalCoalescence? Pull() => Old.Pull() ?? Lean.Pull();
    
    /// <inheritdoc/>
    public IEnumerable<IHistoricalCoalescence> Pull(int n, Func<bool>? continuingCondition = null) 
    {
        var remaining = n;
        // Old data comes first; lean fills the rest of n with the count that remains.
        foreach (var coalescence in Old.Pull(n, continuingCondition))
        {
            yield return coalescence;
            remaining--;
        }
        foreach (var coalescence in Lean.Pull(remaining, continuingCondition))
            yield return coalescence;
    }
    
    /// <inheritdoc/>
    public void Rewind() { Lean.Rewind(); Old.Rewind();}
    
    /// <inheritdoc/>
    public void SetCoordinates(IEnumerable<ResourceCoordinates> coordinates) 
    {
        // Materialized once so both sub-requests receive the same items.
        var asList = coordinates.ToList(); // to avoid double enumeration
        _aggregatedHierarchy = null;
        Lean.SetCoordinates(asList);
        Old.SetCoordinates(asList);
    }
    
    /// <inheritdoc/>
    public void SetEndingCondition(Func<Boolean> endingCondition) 
    {
        Lean.SetEndingCondition(endingCondition);
        Old.SetEndingCondition(endingCondition);
    }

    /// <inheritdoc/>
    public void SetLabelAndRefinement(ResourceLabel label)
    {
        Lean.SetLabelAndRefinement(label);
        Old.SetLabelAndRefinement(label);
    }

    /// <inheritdoc/>
    public IEnumerable<IGeneralResource> SortedResources(ResourceSorting sorting) => Lean.SortedResources(sorting);

    /// <inheritdoc/>
    public void Start() { Lean.Start(); Old.Start(); }

    /// <inheritdoc/>
    public void Stop() { Lean.Stop(); Old.Stop(); }

    
    IHistoricalDataRequest IDeepCloneable<IHistoricalDataRequest>.DeepClone() => DeepClone();
    #endregion

    #region Private properties
    
    private LeanDataRequest Lean { get; }
    private HistoricalDataRequest Old { get; }
    private DateTime Watershed { get; }
    
    #endregion
    
    #region Adapter helpers
    
    private static HistoricalDataProfile GetProposedNewProfile() => new HistoricalDataProfile { HistoricalIntervalType = HistoricalIntervalType.SynchronousBased };

    private WatershedPosition GetPosition(TimeInterval? interval)
    {
        if (interval is null)
            return WatershedPosition.Undecided;
        
        // A start exactly at the watershed counts as After, while an end exactly at it counts as
        // Saddle.
        if (interval.Value.Since >= Watershed)
            return WatershedPosition.After;
        
        if (interval.Value.Until < Watershed)
            return WatershedPosition.Before;
        
        return WatershedPosition.Saddle;
    }
#endregion
}
