using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// The current value of a resource, living or acquired.
    /// </summary>
    public interface IGeneralValue
    {
        IAlarmComputer AlarmComputer { get; }
        decimal? AsNumber { get; }
        object AsObject { get; }
        ValueStatus DataAcquisitionStatus { get; }
        DeviceStatus External { get; }
        bool IsActive { get; }
        ResourceValueMetadata Metadata { get; }
        IGeneralResource Resource { get; }
    }

    /// <summary>The value of an alarm resource.</summary>
    public interface IGeneralValueAlarmState : IGeneralValue
    {
        bool IsAwake { get; }
        AlarmInternalState Last { get; }
        ValueAndMetadata LastRawValue { get; }
    }

    /// <summary>The value of a digital resource.</summary>
    public interface IGeneralValueBoolean : IGeneralValue
    {
        bool Last { get; }
    }

    /// <summary>The value of a numeric resource.</summary>
    public interface IGeneralValueNumeric : IGeneralValue
    {
        decimal Last { get; }
    }

    /// <summary>The value of a text resource.</summary>
    public interface IGeneralValueString : IGeneralValue
    {
        string Last { get; }
    }
}
