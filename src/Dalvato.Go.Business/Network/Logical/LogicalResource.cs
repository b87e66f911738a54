/*
 * Models a resource of logical origin whose current value is built on first read from a value
 * producer and an alarm computer. Setting a producer through SetProducer turns null into Zero,
 * abjures the cached value and clears it, so the next CurrentValue read rebuilds it through
 * AbstractValueProducer's CreateLogical. Every replacement of the current value abjures the old
 * one before electing the new one. DeepClone copies the base state and reuses this resource's
 * producer.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network.Logical
{
  public sealed class LogicalResource : CompactResource
  {
    public override decimal Index { get; protected set; }

    public sealed override OriginType Origin
    {
      get { return OriginType.Logical; }
    }

    /// <summary>
    /// Result of the if(ResourceId.TypeCode == "ALM99901" || ResourceId.TypeCode =="ALM99902") logic
    /// </summary>
    public bool IsUserDefinedAlarmThresholdResource
    {
      get
      {
        var typeCode = this.Id.TypeCode;

        // This is an exact string comparison against two fixed type codes, so any other code,
        // including one that differs only in case, yields false.
        var isUserDefinedAlarmThresholdResource = typeCode == "ALM99901" || typeCode == "ALM99902";
        return isUserDefinedAlarmThresholdResource;
      }
    }
    
    /// <summary>
    /// Gets the alarm computer to use.
    /// </summary>
    private IAlarmComputer Computer { get; }

    private AbstractValueProducer _producer;
    private AbstractResourceValue _currentValue;

    /// <summary>
    /// Gets the current value inside this resource, instance of the current produce result.
    /// </summary>
    public override AbstractResourceValue CurrentValue
    {
      get
      {
        // The cached value is reused until a Producer change clears it.
        if (_currentValue != null)
        {
          return _currentValue;
        }
        else
        {
          // EndEdit is called only when BeginEdit returned false.
          var editingMode = this.BeginEdit();
          // The value is assigned through the setter rather than the field, so the new value is
          // elected.
          this.CurrentValue = AbstractResourceValue.CreateLogical(this, this.Producer, this.Computer);
          if (!editingMode) this.EndEdit();
          return _currentValue;
        }
      }
      protected internal set
      {
        // On the first assignment _currentValue is still null when it is abjured.
        this.AbjureAsCurrentResourceValue(_currentValue);
        _currentValue = value;
        this.ElectAsCurrentResourceValue(_currentValue);
      }
    }

    /// <summary>
    /// Gets the producer being used to produce dynamic resource values, non-static.
    /// </summary>
    private AbstractValueProducer Producer
    {
      get { return _producer; }
      set
      {
        if (value == null)
        {
          // A null producer is replaced with Zero, so CreateLogical is never handed a null
          // producer.
          value = AbstractValueProducer.Zero;
        }
        _producer = value;
        // The stale value is abjured and cleared so that the next CurrentValue read rebuilds it
        // from the new producer.
        this.AbjureAsCurrentResourceValue(_currentValue);
        _currentValue = null;
      }
    }

    public override TranslatableDescription Description { get; set; }

    public override CompactResource DeepClone()
    {
      var result = new LogicalResource();
      result.BeginEdit();
      this.CopyTo(result);
      // The clone shares this producer instance, and its own current value is rebuilt when it is
      // next read.
      result.Producer = this.Producer;
      result.EndEdit();
      return result;
    }

    public void SetProducer(AbstractValueProducer producer)
    {
      this.Producer = producer;
    }

    public LogicalResource(ResourceCoordinates coordinates, TypeCodeIndexType typeCodeIndexType, IAlarmComputer alarmComputer)
      : base(coordinates)
    {
      this.Index = 0;
      // The description is built from the resource's own type code and index, the latter as text.
      this.Description = new TranslatableDescription(this.Id.TypeCode, this.Id.Index.ToString(), typeCodeIndexType);
      this.Computer = alarmComputer;
    }

    public LogicalResource(ResourceCoordinates coordinates, IAlarmComputer alarmComputer)
      : base(coordinates)
    {
      this.Index = 0;
      // This constructor takes no type-code kind, so it uses the fixed code "FAK00000", an empty
      // index and the TYP kind.
      this.Description = new TranslatableDescription("FAK00000", "", TypeCodeIndexType.TYP);
      this.Computer = alarmComputer;
    }

    private LogicalResource() : base()
    {
      this.Index = 0;
    }
  }
}
