/*
 * Stores the last value a producer computed for a resource as a T, along with its acquisition
 * status. ForceComputation pulls a fresh value from the producer and converts it through
 * CastCompute, which subclasses override per type. Last reads default(T) until HasValue holds.
 */
using System;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
  public abstract class ResourceValue<T> : AbstractResourceValue
  {
    protected T _last;
    protected ValueStatus _lastStatus;

    public override object AsObject
    {
      get
      {
        return this.Last;
      }
    }

    public override ValueStatus DataAcquisitionStatus
    {
      get 
      { 
        return this._lastStatus; 
      }
    }

    public T Last
    {
      get
      {
        if (!this.HasValue)
          return default (T);
        else
          return this._last;
      }
    }

    /// <summary>
    /// Builds a new value with the same origin and producer source, bound to the resource's current
    /// alarm computer. It copies only Defrost and FallbackValue metadata. Any other origin and
    /// producer pairing throws.
    /// </summary>
    public override object Clone()
    {
      IAlarmComputer currentAlarmComputer = Resource.CurrentValue.AlarmComputer;
      if (this.Origin == OriginType.DAM && this.Producer is DataAcquisitionValueProducer p)
      {
        var value = CreateDataAcquisition(Resource, p.Blackboard, p.ResourceDataValue, currentAlarmComputer);
        value.Metadata = new ResourceValueMetadata { Defrost = Metadata.Defrost, FallbackValue = Metadata.FallbackValue };
        return value;
      }
      if (this.Origin == OriginType.Logical && this.Producer is LogicalValueProducer producer)
      {
        var value = CreateLogical(Resource, producer, currentAlarmComputer);
        value.Metadata = new ResourceValueMetadata { Defrost = Metadata.Defrost, FallbackValue = Metadata.FallbackValue };
        return value;
      }
      throw new InvalidOperationException();
    }

    public override void ForceComputation(bool logicalOnly = false, string rationale = null)
    {
      if (logicalOnly && !(this.Producer is LogicalValueProducer))
        return;
      ValueAndMetadata? valueAndMetadata = this.Producer?.Evaluate();

      // A missing producer or a null raw value leaves both the stored value and status unchanged.
      if (valueAndMetadata?.Value == null)
        return;

      this._lastStatus = valueAndMetadata.Value.Status;
      this._last = this.CastCompute(valueAndMetadata.Value);
    }

    protected ResourceValue(IGeneralResource resource)
      : base(resource)
    {
    }

    /// <summary>
    /// A value that cannot be unboxed to T yields default(T) instead of throwing, e.g. 0 for
    /// decimal.
    /// </summary>
    protected virtual T CastCompute(ValueAndMetadata valueAndMetadata)
    {
      try
      {
        return (T) valueAndMetadata.Value;
      }
      catch (InvalidCastException)
      {
        return default (T);
      }
    }
  }
}
