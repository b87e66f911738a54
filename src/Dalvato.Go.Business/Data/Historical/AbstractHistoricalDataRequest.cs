using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Trace;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Presentation;

namespace Dalvato.Go.Business.Data.Historical;

/// <summary>
/// Abstract base class for historical data requests. 
/// </summary>
/// 
/// <remarks>
/// <para>
/// A generic but underfined-state historical request. 
/// The data profile and optionally the options reference getter should be set immediately after creation.
/// </para>
/// <para>
/// This class provides a thread-safe implementation of the <see cref="IHistoricalDataRequest"/> interface,
/// and should be subclassed by specific implementations that provide the actual data retrieval logic.
/// </para>
/// <para>
/// Subclasses must implement:
/// - <see cref="DeepClone()"/> to create a deep copy of the request
/// - <see cref="AggregatedHierarchy"/> property to provide the aggregated hierarchy of relevant infrastructure
/// - <see cref="GetHierarchyAt(int)"/> to retrieve a specific hierarchy by site ID
/// </para></remarks>
public abstract class AbstractHistoricalDataRequest : IHistoricalDataRequest
{
    /// <summary>
    /// Backing field for the ending condition function that determines when data retrieval should stop.
    /// </summary>
    protected Func<Boolean>? _endingCondition;
    
    /// <summary>
    /// Optional profile reference getter. This getter will always take precedence over <see cref="BaseProfile"/>: as such, 
    /// assigning to <see cref="BaseProfile"/> will have no effect when this property is set.
    /// </summary>
    /// 
    /// <remarks> This is particularly useful when you want to ensure an interface-wide consistency of a single preselection 
    /// that will apply to mutiple requests: in this case, update the original <see cref="HistoricalDataProfile"/> instead.
    /// <para>
    /// In this context, a <see langword="null"/> return value is actually ignored.
    /// </para>
    /// </remarks>
    protected internal Func<HistoricalDataProfile>? ProfileReferenceGetter { get; internal set; }
    
    /// <summary>
    /// Optional reference to a getter function that retrieves the options for this historical data request.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// Like <see cref="ProfileReferenceGetter"/>, this allows externalizing option storage into a provider-user 
    /// context for synchronization purposes. It also reduces memory footprint by avoiding duplicate option data when the same options 
    /// are used across multiple requests.
    /// </para>
    /// <para>
    /// In this context, a <see langword="null"/> return value is actually ignored.
    /// </para>
    /// </remarks>
    protected internal Func<HistoricalDataRequestOptions>? OptionsReferenceGetter { get; set; }
    
    /// <summary>
    /// Creates an abstract historical data request with optional shared profile and options references.
    /// </summary>
    /// <param name="profileReferenceGetter">Optional function to retrieve a shared historical data profile.</param>
    /// <param name="optionsReferenceGetter">Optional function to retrieve shared request options.</param>
    protected AbstractHistoricalDataRequest(Func<HistoricalDataProfile>? profileReferenceGetter, Func<HistoricalDataRequestOptions>? optionsReferenceGetter)
    {
        ProfileReferenceGetter = profileReferenceGetter;
        OptionsReferenceGetter = optionsReferenceGetter;
    }
    
    #region Internal state and caching
    
    /// <summary>
    /// Current cursor for iterating through retrieved historical coalescences.
    /// Contains the enumerator used by <see cref="Pull()"/> methods to retrieve data sequentially.
    /// </summary>
    private IEnumerator<IHistoricalCoalescence>? _cursor;
    
    /// <summary>
    /// Cached set of device coordinates derived from the computed profile.
    /// Lazily initialized and reset when <see cref="Invalidate()"/> is called.
    /// </summary>
    private Set<DeviceCoordinates>? _deviceSet;
    
    /// <summary>
    /// Indicates whether a data retrieval operation is currently in progress.
    /// Thread-safe flag that prevents concurrent access during active retrieval cycles.
    /// </summary>
    private Boolean _isRunning = false;
    
    /// <summary>
    /// Scheduled task responsible for cleaning up hanging historical data requests.
    /// Automatically cancels requests that exceed the maximum allowed lifespan to prevent resource leaks.
    /// </summary>
    private FunctionalActivityScheduledTask<AbstractHistoricalDataRequest>? _killerTask;
    
    /// <summary>
    /// Synchronization object used to protect killer task creation and cleanup operations.
    /// Ensures thread-safe management of the hanging request cleanup mechanism.
    /// </summary>
    private readonly Object _killerSync = new Object();
    
    /// <summary>
    /// Locally owned options instance used when no shared options provider is configured.
    /// Lazily initialized with default variations-only settings when first accessed.
    /// </summary>
    private HistoricalDataRequestOptions? _localOptions;
    
    /// <summary>
    /// Locally owned profile instance used when no shared profile provider is configured.
    /// Lazily initialized with synchronous-based interval settings when first accessed.
    /// </summary>
    private HistoricalDataProfile? _localProfile;
    
    /// <summary>
    /// Profile that is currently being bent along the constraints of options.
    /// </summary>
    protected HistoricalDataProfile? _profileOnSynchronousOnly = null;
    
    /// <summary>
    /// Emitted coalescences so far, since start.
    /// Tracks the total number of historical data entries that have been successfully retrieved and returned.
    /// Used for monitoring progress and detecting stale/hanging requests that haven't produced data recently.
    /// </summary>
    private Int32 _viewed = 0;
    
    #endregion

    #region IHistoricalDataRequest members
    
    #region Properties
    
    /// <inheritdoc/>
    public abstract IGeneralHierarchy AggregatedHierarchy { get; }
    
    /// <inheritdoc/>
    public virtual HistoricalDataProfile BaseProfile
    { 
        // When a shared getter is set, this returns whatever it returns, and a local profile is
        // only created lazily when no getter exists.
        get => ProfileReferenceGetter != null? ProfileReferenceGetter() : (_localProfile ??= GetProposedNewProfile());
        set
        {
            if (ProfileReferenceGetter != null)
                return; // profile reference getter has priority over set BaseProfile, so that the preselections are consistent for all requests.
            
            // What state change?
            var profileChanged = !object.Equals(_localProfile, value);
            
            // Assigning null resets the profile to a fresh synchronous-based one rather than
            // storing null, so the getter never yields null on the local path.
            _localProfile = value ?? GetProposedNewProfile();
            
            // Invalidation runs only on a real change, so reassigning an equal profile keeps the
            // cached device set and bent profile.
            if (profileChanged)
                Invalidate(); 
        }
    }
    
    /// <inheritdoc/>
    public virtual HistoricalDataProfile ComputedProfile
    { 
        // The bent profile is cached until InvalidateOptions clears it, so any change to options
        // or profile must go through Invalidate or InvalidateOptions, or a stale intersection is
        // returned.
        get
        {
            // Fast path: no needs to bend the profile
            if (!Options.Samples.HasValue
                 && Options.RefinementType == HistoricalDataRequestRefinementType.None)
                return BaseProfile;
           
            // Cached profile: already bent
            if (_profileOnSynchronousOnly != null)
                return _profileOnSynchronousOnly;
            
            // Bend the profile!
            _profileOnSynchronousOnly = BaseProfile.DeepClone();
            // Bending works on a deep clone, which leaves the base profile, possibly shared
            // through the getter, untouched.
            _profileOnSynchronousOnly.Intersect(AggregatedHierarchy.SynchronousSet);
            
            return _profileOnSynchronousOnly;
        }
    }
    
    /// <inheritdoc/>
    public virtual IEnumerable<DeviceCoordinates> DeviceSet
    {
        // The device set is derived once from the computed profile; Invalidate must clear it
        // whenever the profile changes.
        get => _deviceSet ??= new Set<DeviceCoordinates>(ComputedProfile.ConvertAll(x => x.DeviceCoordinates));
    }
    
    /// <inheritdoc/>
    public virtual Func<Boolean> EndingCondition
    {
        // Without an explicit condition, retrieval never ends early.
        get => _endingCondition ??= () => false;
    }
    
    /// <inheritdoc/>
    public virtual Boolean IsRunning
    {
        get => _isRunning;
    }
    
    /// <summary>
    /// Gets an identification number of this instance for synchronization purposes.
    /// </summary>
    protected Int32 Id { get; set; }
    
    /// <summary>
    /// Last timestamp on which <see cref="Pull()"/> was executed. This internal member is only used to determine
    /// if an on-going request is dying.
    /// </summary>
    protected DateTime LastRetrieval { get; set; }
    
    /// <inheritdoc/>
    public virtual HistoricalDataRequestOptions Options
    {
        // Unlike the profile, a null assignment to the local options is stored, so the next read
        // recreates default variations-only options.
        get => OptionsReferenceGetter != null
            ? OptionsReferenceGetter()
            : _localOptions ??= new HistoricalDataRequestOptions { VariationsOnly = true };
        set
        {
            if (OptionsReferenceGetter != null)
                return; // options reference getter has priority over set Options, so that the preselections are consistent for all requests.
            
            // What state change?
            var optionsChanged = !object.Equals(_localOptions, value);
            
            _localOptions = value;
            if (optionsChanged)
                InvalidateOptions();
        }
    }
    
    private Int32 _synchronousSkip = 1;
    
    /// <inheritdoc/>
    /// <remarks>
    /// <para>
    /// Does not takes effect immediately. Make sure you restart the request upon changing this value.
    /// </para>
    /// </remarks>
    public virtual Int32 SynchronousSkip
    {
        get => _synchronousSkip;
        // Values below 1 are clamped to 1, so 0 or -5 both become 1.
        set => _synchronousSkip = Math.Max(value, 1);
    }
    
    /// <inheritdoc/>
    public virtual Int32 Viewed => _viewed;
    
    #endregion
    
    #region Methods
    
    /// <inheritdoc/>
    public abstract IHistoricalDataRequest DeepClone();
    
    private static HistoricalDataProfile GetProposedNewProfile() => new HistoricalDataProfile { HistoricalIntervalType = HistoricalIntervalType.SynchronousBased };
    
    /// <inheritdoc/>
    public abstract IGeneralHierarchy? GetHierarchyAt(Int32 id);
    
    /// <inheritdoc/>
    public virtual void Invalidate()
    {
        _deviceSet = null;
        InvalidateOptions();
    }
    
    /// <inheritdoc/>
    public void InvalidateOptions()
    {
        _profileOnSynchronousOnly = null;
        _deviceSet = null;
    }
    
    /// <inheritdoc/>
    public virtual IHistoricalCoalescence? Last(Func<IHistoricalCoalescence, bool> condition)
    {
        // This drains up to the whole remaining cursor, so after the call the request has consumed
        // its data and has usually stopped.
        return Pull(Int32.MaxValue).ToList().LastOrDefault(condition);
    }
    
    /// <inheritdoc/>
    public virtual IHistoricalCoalescence? Peek()
    {
        // Every access refreshes the timestamp, which keeps the killer task postponing.
        LastRetrieval = DateTime.Now;
        if (!IsRunning || _cursor == null)
            return null;
        
        return _cursor.Current;
    }
    
    /// <inheritdoc/>
    public virtual IHistoricalCoalescence? Pull()
    {
        LastRetrieval = DateTime.Now;
        if (!IsRunning)
            return null;
        
        // When the cursor is exhausted or absent, the request is marked stopped and the cursor
        // dropped, so later calls return null at once.
        if (_cursor?.MoveNext() ?? false)
            return _cursor?.Current;

        _isRunning = false;
        _cursor    = null;
        
        return null;
    }
    
    /// <inheritdoc/>
    public virtual IEnumerable<IHistoricalCoalescence> Pull(Int32 n, Func<Boolean>? continuingCondition = null)
    {
        var count = 0;
        continuingCondition ??= () => true;
        if (!continuingCondition())
            yield break;
        
        var coalescence = count < n ? Pull() : null;
        // The check on count precedes each Pull, so asking for n items consumes at most the n
        // items returned.
        while (coalescence != null && count < n)
        {
            yield return coalescence;
            
            // The continuing condition is checked after each yielded item, so a consumer can stop
            // between items without pulling more.
            if (!continuingCondition())
                yield break;
            
            count++;
            coalescence = count < n ? Pull() : null;
        }   
        Tracer.Trace(TraceLevel.Debug, $"Historical data request {Name} has retrieved {count} coalescences.");
    }
    
    /// <inheritdoc/>
    public virtual void Rewind()
    {
        Stop();
        Start();
    }
    
    /// <inheritdoc/>
    public virtual void SetCoordinates(IEnumerable<ResourceCoordinates> coordinates)
    {
        BaseProfile.Clear();
        BaseProfile.AddRange(coordinates);
        Invalidate();
    }

    /// <inheritdoc/>
    public virtual void SetEndingCondition(Func<Boolean> endingCondition)
    {
        _endingCondition = endingCondition;
    }

    /// <inheritdoc/>
    public virtual void SetLabelAndRefinement(ResourceLabel label)
    {
        // First reset the options
        Options.Label = label;
        if ((String)Options.Label == (String)ResourceLabel.Energy)
            Options.SetRefinement(GenericSettings.HistoricalEnergySavingPeriod, HistoricalResourceValue.DecimalDifference);
        else
            Options.RemoveRefinement();
            
        // Then apply the new settings
        InvalidateOptions();
        Stop();
        
        // Now the user has to restart the request to enforce the options change, or use Last().
    }
    
    /// <inheritdoc/>
    public virtual IEnumerable<IGeneralResource> SortedResources(ResourceSorting sorting)
    {
        return Presentation.Presentation.Facade.SortedResources(
            ComputedProfile.Visible.Select(coordinates => AggregatedHierarchy.LogicalSpace[coordinates]),
            sorting)
                .Where(r => r != null && ComputedProfile.Contains(r.Coordinates))
                .ToList();
    }
    
    /// <inheritdoc/>
    public virtual void Start()
    {
        if (IsRunning)
            return;
        
        // The killer is hired before the cursor exists; it does nothing if one is already
        // scheduled.
        HireKillerTask($"Historical Request Killer for {Name}");
        
        _isRunning   = true;
        _viewed      = 0;
        // Retrieve is an iterator, so no retrieval runs until the first Pull.
        _cursor      = Retrieve().GetEnumerator();
        
        Tracer.Trace(TraceLevel.Debug, "Historical data request " + Name + " has started.");
    }

    /// <inheritdoc/>
    public virtual void Stop()
    {
        try
        {
            _viewed = 0;
            // With no cursor there is nothing to drain, and the running flag is left as it is.
            if (_cursor == null)
                return;
            
            // The flag is cleared before draining, so Pull and Peek return null during and after
            // the drain.
            _isRunning = false;
            // Draining runs the iterator to its end, so the remaining data is still read from the
            // retriever.
            do
            {
            } while (_cursor != null && _cursor.MoveNext());
        }
        finally
        {
            // Disposal in finally releases the enumerator even when draining throws.
            _cursor?.Dispose();
            _cursor = null;
        }
    }
    
    #endregion
    
    #endregion

    #region Protected / internal helpers
    
    /// <summary>
    /// Retrieve human-readable identifier of the request.
    /// </summary>
    protected String Name { get; set; } = "";
    
    /// <summary>
    /// Function responsible for retrieving historical coalescences according to the current request configuration.
    /// </summary>
    protected CoalescenceRetriever? Retriever { get; set; }
    
    /// <summary>
    /// Function for copying members from this instance to another instance to perform a deep cloning.
    /// </summary>
    protected void CloneBaseMembers(AbstractHistoricalDataRequest copy)
    {
        // The options getter is not copied, so a clone with a shared options source falls back to
        // local options.
        copy.ProfileReferenceGetter = this.ProfileReferenceGetter;
        copy._localOptions          = this._localOptions?.DeepClone();
        copy._localProfile          = this._localProfile?.DeepClone();
        copy._profileOnSynchronousOnly = _profileOnSynchronousOnly?.DeepClone();
        copy._deviceSet             = this._deviceSet != null ? new Set<DeviceCoordinates>(this._deviceSet) : null;
        copy._synchronousSkip       = this._synchronousSkip;
        copy.Id                     = this.Id;
    }
    
    /// <summary>
    /// Create a new killer watching over the lifetime of the request, destroying it if this instance has not been stopped before a given time.
    /// </summary>
    protected void HireKillerTask(String name)
    {
        // The minimum value makes the stale-activity test in StopPendingRequest fail until a
        // retrieval happens, which lets the killer run its normal checks.
        LastRetrieval = DateTime.MinValue; // not to interfere with the new lifespan
        
        lock (_killerSync)
        {
            // Only one killer exists per instance; it clears itself when it finishes.
            if (_killerTask != null)
                return;
            
            _killerTask = new FunctionalActivityScheduledTask<AbstractHistoricalDataRequest>(
                StopPendingRequest,
                RetryStrategies.Linear(GenericSettings.HistoricalRequestMaximumLifeSpan, GenericSettings.HistoricalRequestLifeTestPeriod),
                this);
            // The first check runs one test period after hiring, and retries follow the linear
            // strategy up to the maximum lifespan.
            _killerTask.SetSchedule(new SingleExecutionSchedule(DateTime.Now + GenericSettings.HistoricalRequestLifeTestPeriod));
            _killerTask.Name = name;
            
            TaskScheduler.Instance.AddTask(_killerTask);
        }
    }
    
    /// <summary>
    /// An iterator which produces historical coalescences from the current state of this instance one by one, 
    /// using the <see cref="Retriever"/> function supplied to the request.
    /// The <see cref="EndingCondition"/> will be checked before each step to stop the retrieval if needed, 
    /// and the statistical members will be incremented after each successful retrieval, or reset when the request is interrupted.
    /// The <see cref="IsRunning"/> flag will be set to <see langword="false"/> when the end of the retrieval is reached (including because of an ending condition).
    /// </summary>
    protected IEnumerable<IHistoricalCoalescence> Retrieve()
    {
        var hasBeenTerminated = false;
        // Retriever must be set before Start; a null retriever throws on the first Pull.
        foreach(var coalescence in Retriever!(this))
        {
            // The condition is checked before the item is counted, so the item that triggers it is
            // never emitted.
            if (EndingCondition()) 
            {
                hasBeenTerminated = true;
                break;
            }
            _viewed++;
            LastRetrieval = DateTime.Now;
            yield return coalescence;
        }

        Tracer.Trace(TraceLevel.Debug, hasBeenTerminated 
                ? "Historical data request " + Name + " has been terminated."
                : "Historical data request " + Name + " retrieved all its data.");
            
        // Reached only when the iterator is run to its end, by exhaustion, by the ending
        // condition, or by draining in Stop.
        _isRunning = false;
    }
    
    private TaskResult StopPendingRequest(ScheduledTaskContext<AbstractHistoricalDataRequest> context)
    {
        var now = DateTime.Now;
        // The request is postponed only while it is still running, retry slots remain, and a
        // retrieval happened within the lifespan gain; otherwise it is stopped.
        if (IsRunning)
            if (context.SlotsLeft > 1)
                if (context.State.LastRetrieval > now - GenericSettings.HistoricalRequestLifeSpanGain)
                    return TaskResult.Postponed;
        
        Stop();
        lock (_killerSync) 
        {
            // Clearing the field lets a later Start hire a new killer.
            _killerTask = null;
        }
        return TaskResult.Success;
    }
    
    #endregion
}
