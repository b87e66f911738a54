/*
 * Lightweight value holders: the base class keeps the raw number or object with its status,
 * metadata and resource, and subclasses read that raw data as a boolean, a number or an alarm
 * state.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Lean
{
    public abstract class LeanValueAbstract : IGeneralValue
    {
        /// <summary>
        /// Null in the base; only LeanValueAlarmState returns a computer, the one passed to
        /// SetAlarmComputer.
        /// </summary>
        public virtual IAlarmComputer AlarmComputer => null;

        public decimal? AsNumber { get; set; }

        public object AsObject { get; set; }

        public ValueStatus DataAcquisitionStatus { get; set; }

        public DeviceStatus External { get; set; }
        public bool IsActive { get; }
        public ResourceValueMetadata Metadata { get; set; }
        public IGeneralResource Resource { get; set; }
    }

    public class LeanValueAlarmState : LeanValueAbstract, IGeneralValueAlarmState
    {
        private IAlarmComputer _computer;

        public override IAlarmComputer AlarmComputer => _computer;

        public bool IsAwake { get; set; }

        public AlarmInternalState Last { get; set; }

        public ValueAndMetadata LastRawValue { get; set; }

        public LeanValueAlarmState SetAlarmComputer(IAlarmComputer alarmComputer)
        {
            _computer = alarmComputer;
            return this;
        }
    }

    public class LeanValueBoolean : LeanValueAbstract, IGeneralValueBoolean
    {
        /// <summary>
        /// True only when AsObject holds a boxed true; null or any other type gives false.
        /// </summary>
        public bool Last => AsObject is bool b && b;
    }

    public class LeanValueNumeric : LeanValueAbstract, IGeneralValueNumeric
    {
        /// <summary>
        /// A null AsNumber reads as 0; check AsNumber itself to tell no value from zero.
        /// </summary>
        public decimal Last => AsNumber ?? 0;
    }
}
