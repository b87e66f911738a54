/*
 * Holds one acquired reading, made of a timestamp, a raw value and an AcquiredValueState, and
 * presents it through IGeneralValue. It offers typed accessors, an activity test, a device status
 * taken from the runtime info, and a specialized LeanValue object. The second constructor derives
 * the state from the data value and the device identification status, while the first takes it as
 * given. A non-null OverriddenValue or OverriddenTimestamp takes precedence in every accessor that
 * goes through Value or Timestamp. The resource is looked up lazily through a delegate, and
 * GetSpecialized combines it with the alarm computer to pick the concrete value type.
 */
using System;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    public sealed class AcquiredValue : IGeneralValue
    {
        #region Public Constructors

        /// <summary>
        /// The state is taken as given, and ValueType is always None here; no member of this class
        /// reads ValueType.
        /// </summary>
        public AcquiredValue(DateTime timestamp,
                             object value,
                             AcquiredValueState acquiredValueState,
                             LeanDeviceRuntimeInfo runtimeInfo = null,
                             Func<IGeneralResource> resourceFinder = null,
                             IAlarmComputer alarmComputer = null)
        {
            _timestamp = timestamp;
            _value = value;
            ValueType = DataValueType.None;
            State = acquiredValueState;
            _runtimeInfo = runtimeInfo;
            _resourceFinder = resourceFinder;
            _alarmComputer = alarmComputer;
        }

        /// <summary>
        /// With a null dataValue the reading gets the current UTC time, a null value and ValueType
        /// None. Its state is then Error when the helper reports no communication, and Unknown
        /// otherwise.
        /// </summary>
        public AcquiredValue(IResourceDataValue dataValue = null,
                             LeanDeviceRuntimeInfo runtimeInfo = null,
                             Func<IGeneralResource> resourceFinder = null,
                             IAlarmComputer alarmComputer = null)
        {
            _timestamp = dataValue?.TimeStamp ?? DateTime.UtcNow;
            _value = dataValue?.GetValue();
            ValueType = dataValue?.DataValueType ?? DataValueType.None;
            // The runtime info must be stored before IdentificationStatus is read below, because
            // that property reads _runtimeInfo.
            _runtimeInfo = runtimeInfo;
            _resourceFinder = resourceFinder;
            _alarmComputer = alarmComputer;

            var status = IdentificationStatus;
            var isNoCommunication = DeviceIdentificationHelper.IsNoCommunication(status);
            var isUnknownValue = DeviceIdentificationHelper.IsUnknownValue(status);
            // A no-communication status wins and gives Error, and an unknown-value status gives
            // Unknown; only when neither applies does the data value's own status decide.
            State = isNoCommunication ? AcquiredValueState.Error : (isUnknownValue ? AcquiredValueState.Unknown : GetAcquiredValueState(dataValue));
        }

        #endregion Public Constructors

        #region Public Properties

        public IAlarmComputer AlarmComputer => null;

        public decimal? AsNumber => AsDecimal;

        public object AsObject => Value;

        public bool? AsBoolean
        {
            get
            {
                if (Value is bool v)
                {
                    return v;
                }

                return null;
            }
        }

        public DateTime? AsDateTime
        {
            get
            {
                if (Value is DateTime v)
                {
                    return v;
                }

                return null;
            }
        }

        /// <summary>
        /// Only a boxed decimal or int gives a number; any other type, such as a double or a long,
        /// gives null. The same holds for AsNumber and for the numeric branch of IsActive.
        /// </summary>
        public decimal? AsDecimal
        {
            get
            {
                if (Value is decimal v)
                {
                    return v;
                }

                if (Value is int s)
                {
                    return Convert.ToDecimal(s);
                }

                return null;
            }
        }

        public string AsString => Value as string;

        public ValueStatus DataAcquisitionStatus => State.ToValueStatus();

        /// <summary>
        /// Checks the typed views in a fixed order: a boolean is returned as is, a number is active
        /// when above zero, a string when non-empty, and any other object when not null. For
        /// example an int -3 gives false, the string "0" gives true and a null value gives false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (AsBoolean != null)
                {
                    return AsBoolean.Value;
                }

                if (AsDecimal != null)
                {
                    return AsDecimal.Value > 0;
                }

                if (AsString != null)
                {
                    return AsString != "";
                }

                return Value != null;
            }
        }

        /// <summary>
        /// Without runtime info a value is treated as coming from an identified device.
        /// </summary>
        public DeviceIdentificationStatus IdentificationStatus => _runtimeInfo?.IdentificationStatus ?? DeviceIdentificationStatus.Identified;

        /// <summary>
        /// Undefined, no valid device and failed identification map to NoLink, and a device
        /// replaced after rollback maps to Changed. Any status not listed, including Identified,
        /// falls through to Ok.
        /// </summary>
        public DeviceStatus External
        {
            get
            {
                var status = IdentificationStatus;
                switch (status)
                {
                    case DeviceIdentificationStatus.Undefined:
                    case DeviceIdentificationStatus.NoValidDeviceDetected:
                    case DeviceIdentificationStatus.IdentificationFailed:
                        return DeviceStatus.NoLink;

                    case DeviceIdentificationStatus.Unknown:
                    case DeviceIdentificationStatus.ValidIdentificationResult:
                        return DeviceStatus.Ok;

                    case DeviceIdentificationStatus.NewOrReplacedDeviceAfterRollback:
                        return DeviceStatus.Changed;
                }

                return DeviceStatus.Ok;
            }
        }

        /// <summary>
        /// A non-null override replaces the acquired value; setting OverriddenValue back to null
        /// exposes the acquired value again.
        /// </summary>
        public object Value => OverriddenValue ?? _value;

        public DataValueType ValueType
        {
            get;
        }

        /// <summary>
        /// Built fresh on each read, so it carries the current Asterisk flag, and changes a caller
        /// makes to it do not reach this value.
        /// </summary>
        public ResourceValueMetadata Metadata => new ResourceValueMetadata { Defrost = Asterisk };

        public DateTime? OverriddenTimestamp
        {
            get;
            set;
        }

        public object OverriddenValue
        {
            get;
            set;
        }

        /// <summary>
        /// The finder runs on every read and nothing is cached, which is why GetSpecialized keeps
        /// the result in a local.
        /// </summary>
        public IGeneralResource Resource => _resourceFinder?.Invoke();

        public AcquiredValueState State
        {
            get;
            set;
        }

        public bool Asterisk
        {
            get;
            set;
        }

        public DateTime Timestamp => OverriddenTimestamp ?? _timestamp;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Only a bool or a boxed decimal can give true here, and a decimal counts as true when
        /// non-zero. Every other value, including null, gives false.
        /// </summary>
        public bool EvaluateAsBoolean()
        {
            bool result;
            var o = Value;
            if (o is bool boolValue)
            {
                result = boolValue;
            }
            else if (o is decimal decimalValue)
            {
                result = decimalValue != 0;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns null when no resource is found. An alarm resource becomes a LeanValueAlarmState
        /// only if an alarm computer was given and it knows the alarm for the resource's
        /// coordinates. Otherwise the resource's ValueType picks LeanValueNumeric for Analog or
        /// LeanValueBoolean for Switch, and any other type gives null.
        /// </summary>
        public IGeneralValue GetSpecialized()
        {
            // Read once so the finder is invoked a single time for the whole method.
            var resource = Resource;
            if (resource == null)
            {
                return null;
            }

            IGeneralValue value = null;
            if (resource.IsAlarm)
            {
                if (_alarmComputer != null)
                {
                    string alarmId = resource.Coordinates.ToAlarm();
                    Alarm alarm = _alarmComputer[alarmId];
                    if (alarm != null)
                    {
                        AlarmValue alarmValue = alarm.Value;
                        value = new LeanValueAlarmState
                        {
                            IsAwake = alarmValue.Internal.IsActive(),
                            Last = alarmValue.Internal,
                            LastRawValue = new ValueAndMetadata(Value, DataAcquisitionStatus)
                        }.SetAlarmComputer(_alarmComputer);
                    }
                }
            }

            // An alarm resource whose alarm could not be resolved also reaches this fallback and
            // is specialized by its value type.
            if (value == null)
            {
                value = resource.ValueType switch
                {
                    DataValueType.Analog => new LeanValueNumeric(),
                    DataValueType.Switch => new LeanValueBoolean(),
                    _ => null
                };
            }

            // The shared properties are set through LeanValueAbstract; a null candidate, or one
            // not of that type, makes the method return null.
            if (!(value is LeanValueAbstract letTheCompilerKnowWhatIAmDoing))
            {
                return null;
            }

            letTheCompilerKnowWhatIAmDoing.Metadata = Metadata;
            letTheCompilerKnowWhatIAmDoing.External = External;
            letTheCompilerKnowWhatIAmDoing.Resource = resource;
            letTheCompilerKnowWhatIAmDoing.AsNumber = AsNumber;
            letTheCompilerKnowWhatIAmDoing.AsObject = AsObject;
            letTheCompilerKnowWhatIAmDoing.DataAcquisitionStatus = DataAcquisitionStatus;
            return value;
        }

        /// <summary>
        /// Prints the text "null" for a missing value rather than an empty string.
        /// </summary>
        public override string ToString() => Value?.ToString() ?? "null";

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Maps a data value's ValueStatus flags to a state, and a null data value gives Unknown.
        /// NotMapped is tested as an exact value and gives Ok. The Unknown bit is tested before
        /// Error and Timeout, so a status carrying both Unknown and Error gives Unknown, and a
        /// status matching none of the tests also gives Unknown.
        /// </summary>
        private static AcquiredValueState GetAcquiredValueState(IResourceDataValue dataValue)
        {
            if (dataValue == null)
            {
                return AcquiredValueState.Unknown;
            }

            ValueStatus valueStatus = dataValue.ValueStatus;
            if (valueStatus == ValueStatus.NotMapped)
            {
                return AcquiredValueState.Ok;
            }

            if ((valueStatus & ValueStatus.Unknown) == ValueStatus.Unknown)
            {
                return AcquiredValueState.Unknown;
            }

            if ((valueStatus & ValueStatus.Error) == ValueStatus.Error || (valueStatus & ValueStatus.Timeout) == ValueStatus.Timeout)
            {
                return AcquiredValueState.Error;
            }

            return AcquiredValueState.Unknown;
        }

        #endregion Private Methods

        #region Private Fields

        private readonly IAlarmComputer _alarmComputer;

        /// <summary>
        /// Invoked lazily by Resource.
        /// </summary>
        private readonly Func<IGeneralResource> _resourceFinder;

        private readonly LeanDeviceRuntimeInfo _runtimeInfo;

        private readonly DateTime _timestamp;

        private readonly object _value;

        #endregion Private Fields
    }
}
