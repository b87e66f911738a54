using System;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data.DataSnapshots;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
  /// <summary>
  /// Live value of an alarm resource. The internal state is never computed here: producer values
  /// are forwarded to the alarm computer as device states, and the state comes back through the
  /// matching Alarm's ValueChanged event.
  /// </summary>
  public sealed class AlarmStateResourceValue : ResourceValue<AlarmInternalState>, IGeneralValueAlarmState, IDisposable
  {
    private readonly IAlarmComputer _alarmComputer;
    private Alarm _alarm = null;
    private string _alarmProviderCoordinates = null;
    private bool _disposed = false;

    public Alarm Alarm
    {
      get
      {
        return this._alarm;
      }

      // not controlled from the outside since we're handling it automatically on IAlarmComputer.AlarmAdded
      private set
      {
        if (this._alarm != null)
          this._alarm.ValueChanged -= AlarmValueChanged;
        this._alarm = value;
        if (this._alarm != null)
          this._alarm.ValueChanged += AlarmValueChanged;
      }
    }

    public override IAlarmComputer AlarmComputer
    {
      get
      {
        return this._alarmComputer;
      }
    }

    public override decimal? AsNumber
    {
      get
      {
        // An alarm counts as 1 only while active, whether confirmed or not; every other state is
        // 0. Without a value, null is returned rather than 0.
        if (!this.HasValue)
          return null;
        switch (this.Last)
        {
          case AlarmInternalState.NotConfirmedActive:
          case AlarmInternalState.ConfirmedActive:
            return 1;
          default:
            return 0;
        }
      }
    }

    public DateTime? AwakeSince { get; private set; }

    public override bool IsActive
    {
      get
      {
        return this.IsAwake;
      }
    }

    public bool IsAwake
    {
      get
      {
        return this.HasValue && AlarmHelper.IsActive(this.Last);
      }
    }

    /// <summary>
    /// The Alarm resource uses a special behavior of the DAM computation to avoid event notification.
    /// This behavior consist of storing the LastRawValue from the Producer (computation result of the DAM) in order to use a !Equals at the notification time.
    /// It is done to avoid infinite loop or stack overflow in specific alarm configurations especially with Dalvato alarm
    /// </summary>
    public ValueAndMetadata LastRawValue { get; private set; }

    public void Confirm(IAlarmComputer alarmComputer)
    {
      string alarmCoordinates;

      // Confirmation targets the alarm coordinates derived from the resource, not the resource
      // coordinates themselves. A null computer makes this a no-op.
      alarmCoordinates = AlarmCoordinatesHelper.ToAlarm(this.Resource.Coordinates);

      if (alarmComputer != null)
        alarmComputer.ConfirmAlarm(alarmCoordinates);
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    public override void ForceComputation(bool logicalOnly = false, string rationale = null)
    {
      // A logical-only pass never touches alarm values; only a full pass re-reads the device
      // state.
      if (logicalOnly)
        return;
      this.CheckAlarmInnerDeviceState(rationale);
    }

    public void PutToSleep(ResourceExternalState externalState = ResourceExternalState.Off)
    {
      Tracer.Trace(TraceLevel.DEBUG, string.Format("Alarm {0} is being forcibly put to sleep.",
        this.Resource.Coordinates));
      // The transition is fed straight into the same handler used for alarm events, so the state
      // change and the ValueChanged notification follow the normal path without going through the
      // alarm computer.
      AlarmTransition transition = new AlarmTransition(
        internalBefore: this.Last,
        externalBefore: externalState,
        internalAfter: AlarmInternalState.NotConfirmedIdle,
        externalAfter: externalState);
      this.AlarmValueChanged(this, new EventArgs<AlarmTransition>(transition));
    }

    /// <summary>
    /// Sets the internal state directly, without computing it, for logical redundancy purposes.
    /// </summary>
    /// <param name="internalState"></param>
    /// <param name="awakeSince"></param>
    public void SetLastValue(AlarmInternalState internalState, DateTime? awakeSince)
    {
      // Writes the fields directly, so no ValueChanged event is raised and the alarm computer is
      // not informed.
      this._last = internalState;
      this._lastStatus = ValueStatus.ValuePresent;
      this.AwakeSince = awakeSince;
    }

    internal AlarmStateResourceValue(IGeneralResource resource, IAlarmComputer computer)
      : base(resource)
    {
      this._alarmComputer = computer;

      // The alarm may already exist at construction time. If it doesn't, AlarmAdded assigns it
      // later. Both paths match on the same coordinates.
      this.Alarm = this._alarmComputer?.Alarms.FirstOrDefault(x => x.AlarmCoordinates == this.AlarmProviderAlarmCoordinates);
      
      if (this._alarmComputer != null)
        this._alarmComputer.AlarmAdded += this.AlarmProviderAlarmAdded;
    }

    protected override void ProducerValueProduced(object sender, EventArgs<ValueAndMetadata> e)
    {
      // Important: since we're using ResourceValue<T> as a wrapper for AlarmInternalState, we cast it into a number and then evaluate it as a boolean again in the end, so:
      // AlarmInternalState -> uint -> decimal -> bool. this is terribly awkward, but since it's a sealed simple value type (part of the business' API)
      // it's too risky to modify. this conversion also assumes the same structure of the .Net class AlarmInternalState. this solution has one caveat in particular:
      // we're currently not evaluating the `LastRawValue` contained by DAM to avoid infinite loop / duplicate evaluation.
      Func<string> GetResourceCoordinates = () => this.Resource?.Coordinates?.ToString() ?? "<null resource>";
      // LastRawValue is updated before any filtering, so even ignored or invalid values become the
      // baseline. A repeat of the same value then returns here and never reaches the alarm
      // computer.
      ValueAndMetadata previous = this.LastRawValue;
      bool notEquals = !previous.Equals(e.Value);
      this.LastRawValue = e.Value;
      if (!notEquals)
        return;
      var value = e.Value.Value;
      bool? numericValue = null;

      switch (value)
      {
        case decimal val:
          // Any positive number means the device reports the alarm condition, so 0 and negative
          // numbers both count as false.
          numericValue = val > 0;
          break;
        case int val:
          numericValue = val > 0;
          break;
        case bool val:
          numericValue = val;
          break;
        // A null value returns without tracing. Unsupported types fall through with numericValue
        // still null and are rejected further down, after the status checks.
        case null:
          return;
      }

      if (e.Value.Status == ValueStatus.ValueNotAvailable)
      {
        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.DEBUG, TraceScopes.AlarmComputer),
          $"Alarm {GetResourceCoordinates()} value {e.Value} produced by the DAM is being ignored because it's not initialized.");
        return;
      }

      if (e.Value.Status.Is(ValueStatus.FilterActive))
      {
        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.DEBUG, TraceScopes.AlarmComputer),
          $"No-link alarm {GetResourceCoordinates()} value {e.Value} produced by the DAM is being ignored because it's still undecided.");
        return;
      }

      if (!numericValue.HasValue)
      {
        var debug = $"Wrong alarm resource value type: it has to be either Decimal, Int32, or Boolean, but {value.GetType()} was passed.";
        Tracer.Trace(TraceLevel.ERROR, debug);
        // The exception is created but never thrown, so an unsupported type is only traced and
        // ignored.
        new BusinessLayerException($"Wrong alarm resource value type: it has to be either Decimal, Int32, or Boolean, but {value.GetType()} was passed.");
        return;
      }

      if (this.Resource?.Id == CompactResource.NoLinkResourceId)
        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.DEBUG, TraceScopes.AlarmComputer), $"No-link alarm {GetResourceCoordinates()} is being set to {numericValue.Value} (value and metadata: {e.Value}) because of a variation from DAM ({nameof(ProducerValueProduced)})");

      this.UpdateAlarmState(numericValue.Value);
    }

    private string AlarmProviderAlarmCoordinates
    {
      get
      {
        // The coordinates are cached once resolved. While the resource or its coordinates are
        // null, they are retried on every access.
        if (string.IsNullOrEmpty(this._alarmProviderCoordinates))
          this._alarmProviderCoordinates = this.Resource != null && this.Resource.Coordinates != null ? AlarmCoordinatesHelper.ToAlarm(((IGeneralResource)this.Resource).Coordinates) : null;
        return this._alarmProviderCoordinates;
      }
    }

    private void AlarmProviderAlarmAdded(object sender, EventArgs<Alarm> e)
    {
      // Alarms added for other resources are ignored. A value without coordinates never adopts an
      // alarm.
      if (!string.IsNullOrEmpty(this.AlarmProviderAlarmCoordinates) && e.Value.AlarmCoordinates == this.AlarmProviderAlarmCoordinates)
        this.Alarm = e.Value;
    }

    private void AlarmValueChanged(object sender, EventArgs<AlarmTransition> e)
    {
      // Prevents infinite loop when persisting the internal state after alarm state change
      // `Alarm.CurrentValue` is an `AlarmValue` which uses this mechanism to change the persisted value instead of its part.
      if (this.Resource != null && this.Resource.Id == CompactResource.NoLinkResourceId && e.Value.IsExternalNoLinkTransition)
        return;

      // The state and status are stored even when unchanged. Only a real change updates AwakeSince
      // and raises ValueChanged.
      bool notEquals = this.Last != e.Value.After.Internal;

      this._last = e.Value.After.Internal;
      this._lastStatus = ValueStatus.ValuePresent;
      if (!notEquals)
        return;
      var currentAlarmInstance = Alarm?.CurrentInstance;
      // AwakeSince is the creation time of the still-open alarm instance. It is null when there is
      // no instance or the instance has ended.
      this.AwakeSince = currentAlarmInstance is not null && currentAlarmInstance.End == null ? this.Alarm.CurrentInstance.Created : null;
      ResourceValueTransition transition = new ResourceValueTransition(this.Resource, ValueStatus.ValuePresent, e.Value.After.Internal);
      this.OnValueChanged(transition);
    }

    private void CheckAlarmInnerDeviceState(string rationale = null)
    {
      string rationaleMessage = rationale != null ? $" invoked from '{rationale}'" : string.Empty;
      // The previous boolean is taken before LastRawValue is overwritten, so the comparison below
      // is against the prior evaluation.
      bool? oldValue = this.LastRawValue.AsBoolean;
      ValueAndMetadata newValue = this.Producer.Evaluate();
      this.LastRawValue = newValue;
      // An unavailable or undecided value still replaces LastRawValue, but it never changes the
      // alarm.
      if (newValue.Status == ValueStatus.ValueNotAvailable ||
          newValue.Status.Is(ValueStatus.FilterActive))
        return;
      bool? numericEquivalent = newValue.AsBoolean;
      if (!numericEquivalent.HasValue)
      {
        string description = string.Format("Wrong alarm resource value type: it has to be either Numeric or Boolean, but {0} was passed.",
          (object) newValue.Value.GetType());
        Tracer.Trace(TraceLevel.ERROR, (object) this, "CheckDeviceState()", (object[]) null, description);
        new BusinessLayerException(description);
        return;
      }

      else if (oldValue == numericEquivalent && this.Alarm?.Value.Internal != 0) return;
      this.UpdateAlarmState(numericEquivalent.Value);
    }

    private void Dispose(bool disposing)
    {
      if (this._disposed)
        return;
      // The AlarmAdded subscription and the handler on the current Alarm are both released.
      if (this._alarmComputer != null)
        this._alarmComputer.AlarmAdded -= this.AlarmProviderAlarmAdded;
      if (this._alarm != null)
        this._alarm.ValueChanged -= AlarmValueChanged;
      this._disposed = true;
    }

    private void UpdateAlarmState(bool value)
    {
      // Without alarm coordinates there is nothing to address in the alarm computer, so the state
      // is dropped.
      if (this.AlarmProviderAlarmCoordinates == null)
        return;
      this._alarmComputer?.DeviceStateChanged(this.AlarmProviderAlarmCoordinates, value);
    }
  }
}
