using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Parameters
{
    /// <summary>
    /// A parameter of a device, as a <see cref="DeviceParameterSession"/> reads and writes it: its
    /// definition (the data acquisition's <see cref="IDaParameter"/>), the last value read, the
    /// value to write, its limits and the result of the last write. The values are typed by the
    /// subclasses (<see cref="DeviceParameterInstance{T,L}"/>); here they are seen as
    /// <see cref="AbstractDataValue"/>s.
    /// </summary>
    public abstract class DeviceParameterAbstractInstance
    {
        /// <summary>
        /// The measurement unit codes the algorithm parameters carry (device filter, subsidiary
        /// input, subsidiary output).
        /// </summary>
        private static readonly string[] AlgorithmUnits = { "VMU00062", "VMU00063", "VMU00064" };

        protected DeviceParameterAbstractInstance(IDaParameter @base)
        {
            DataAcquisition = @base;
            State = DeviceParameterInstanceState.NeverRead;
            LastWriteResult = ParameterWritingResult.None;
        }

        /// <summary>
        /// Makes the instance that fits the parameter's value type (an <see cref="AlgorithmParameter"/>
        /// for the algorithm filters) and binds it to the session.
        /// </summary>
        internal static DeviceParameterAbstractInstance Create(DeviceParameterSession session, IDaParameter @base)
        {
            DeviceParameterAbstractInstance instance;
            if (@base.MeasurementUnitPreview != null && @base.MeasurementUnitPreview.Count > 0 && AlgorithmUnits.Contains(@base.MeasurementUnitPreview[0]))
            {
                instance = new AlgorithmParameter(@base);
            }
            else
            {
                switch (@base.ValueType)
                {
                    case DataValueType.String:
                        instance = new DeviceParameterInstance<string, decimal>(@base, LimitCheckers.StringLengthLimitChecker);
                        break;
                    case DataValueType.Numeric:
                        instance = new DeviceParameterHomogeneousInstance<decimal>(@base, LimitCheckers.NaturalLimitChecker<decimal>());
                        break;
                    case DataValueType.Boolean:
                        instance = new DeviceParameterHomogeneousInstance<bool>(@base, LimitCheckers.NaturalLimitChecker<bool>());
                        break;
                    case DataValueType.Time:
                        instance = new DeviceParameterHomogeneousInstance<DateTime>(@base, LimitCheckers.NaturalLimitChecker<DateTime>());
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(@base), @base.ValueType, "Unsupported parameter value type.");
                }
            }

            instance.Session = session;
            return instance;
        }

        #region Definition

        public IDaParameter DataAcquisition { get; }

        public DeviceParameterSession Session { get; internal set; }

        public IGeneralDevice Device => Session?.Device;

        public ParameterCoordinates Coordinates => new ParameterCoordinates(Device.Coordinates, Label);

        public uint Id => DataAcquisition.Id;

        public int Index => (int)DataAcquisition.Id;

        public string Label => DataAcquisition.Label;

        public TranslatableDescription Description => DataAcquisition.Description;

        public string MeasurementUnit => DataAcquisition.MeasurementUnit;

        public List<string> AvailableMeasurementUnits => DataAcquisition.MeasurementUnitPreview ?? new List<string>();

        public List<string> Groups => DataAcquisition.ParameterGroups ?? new List<string>();

        public DataValueType ValueType => DataAcquisition.ValueType;

        public bool IsReadable => (DataAcquisition.Properties & ParameterProperties.IsReadable) == ParameterProperties.IsReadable;

        public bool IsWritable => (DataAcquisition.Properties & ParameterProperties.IsWritable) == ParameterProperties.IsWritable;

        public bool IsDeviceAddressPart => (DataAcquisition.Properties & ParameterProperties.IsAddress) == ParameterProperties.IsAddress;

        /// <summary>
        /// Writable, and not a part of the device's address (changing it would lose the device).
        /// </summary>
        public bool CanBeModified => IsWritable && !IsDeviceAddressPart;

        /// <summary>
        /// The label of the parameter whose value is the lower limit, or null.
        /// </summary>
        public string LowerLimitLabel => string.IsNullOrEmpty(DataAcquisition.LowerLimitReferenceLabel) ? null : DataAcquisition.LowerLimitReferenceLabel;

        /// <summary>
        /// The label of the parameter whose value is the higher limit, or null.
        /// </summary>
        public string HigherLimitLabel => string.IsNullOrEmpty(DataAcquisition.HigherLimitReferenceLabel) ? null : DataAcquisition.HigherLimitReferenceLabel;

        /// <summary>
        /// The descriptions of the values that have one (value to description), or null.
        /// </summary>
        public Dictionary<object, TranslatableDescription> Transcoding
        {
            get
            {
                var lookup = DataAcquisition.ValueLookup;
                if (lookup == null || lookup.Count == 0)
                    return null;
                var transcoding = new Dictionary<object, TranslatableDescription>();
                foreach (var pair in lookup)
                {
                    object key = pair.Key?.GetValue();
                    if (key != null && !transcoding.ContainsKey(key))
                        transcoding.Add(key, pair.Value);
                }
                return transcoding;
            }
        }

        #endregion

        #region State

        public DeviceParameterInstanceState State { get; private set; }

        public ParameterWritingResult LastWriteResult { get; private set; }

        public abstract AbstractDataValue AbstractLastReadValue { get; }

        public abstract AbstractDataValue AbstractValueToWrite { get; }

        public abstract AbstractDataValue AbstractDefaultValue { get; }

        public abstract AbstractDataValue AbstractLowerLimitValue { get; }

        public abstract AbstractDataValue AbstractHigherLimitValue { get; }

        #endregion

        #region Reading and writing

        public void ReadingStarted()
        {
            State = DeviceParameterInstanceState.Reading;
        }

        public void ReadingTerminated(object value)
        {
            AbstractLastReadValue.AsObject = value;
            State = DeviceParameterInstanceState.Read;
        }

        /// <summary>
        /// Checks the value before it is sent: a read-only parameter or a value out of the limits
        /// is refused here, and <see cref="LastWriteResult"/> says why; otherwise it is
        /// <see cref="ParameterWritingResult.Successful"/> until the device answers.
        /// </summary>
        public void WritingStarted(object value)
        {
            if (!IsWritable)
            {
                LastWriteResult = ParameterWritingResult.IsReadOnly;
                return;
            }

            if (IsOutOfLimits(value))
            {
                LastWriteResult = ParameterWritingResult.OutOfLimits;
                return;
            }

            State = DeviceParameterInstanceState.Writing;
            LastWriteResult = ParameterWritingResult.Successful;
        }

        public void WritingTerminated(bool succeeded)
        {
            LastWriteResult = succeeded ? ParameterWritingResult.Successful : ParameterWritingResult.Error;
            State = AbstractLastReadValue.HasValue ? DeviceParameterInstanceState.Read : DeviceParameterInstanceState.NeverRead;
        }

        public void SetSuccessfulWrite()
        {
            LastWriteResult = ParameterWritingResult.Successful;
        }

        public void SetVerificationError()
        {
            LastWriteResult = ParameterWritingResult.VerificationError;
        }

        public void CleanLastReadValue()
        {
            AbstractLastReadValue.Clear();
        }

        public void CleanValueToWrite()
        {
            AbstractValueToWrite.Clear();
        }

        /// <summary>
        /// Runs after each read; nothing to do unless a kind of parameter says otherwise.
        /// </summary>
        public virtual void PostReadProcessing()
        {
        }

        /// <summary>
        /// Runs before each write; may give the value to send instead of the one given (null: the
        /// one given).
        /// </summary>
        public virtual object PreWriteProcessing()
        {
            return null;
        }

        /// <summary>
        /// The value a text stands for, in the parameter's type; <paramref name="error"/> when the
        /// text is no such value.
        /// </summary>
        internal abstract object GetValueFromString(string parameterValue, IFormatProvider provider, out bool error);

        /// <summary>
        /// Whether the value lies outside the parameter's limits.
        /// </summary>
        public abstract bool IsOutOfLimits(object value);

        #endregion

        public override string ToString() => Label;
    }
}
