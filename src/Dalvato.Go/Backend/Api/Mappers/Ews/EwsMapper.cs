/*
 * Converts alarm events, device parameters, lean points and historical values into EWS DTOs.
 * GetAlarmEventsType reduces an alarm value to an EWS status with the private Map(AlarmValue),
 * then builds its message and category from localised dictionary entries. Point mapping also reads
 * the live value from the supervisor's lean store and derives the value type through
 * Map(DataValueType, ResourceType). Alarm event labels use the Culture property, while the
 * parameter and point overloads take an explicit culture. Several private switches throw
 * ArgumentOutOfRangeException on enum values they do not list, and that exception fails the public
 * call that reached them.
 */
using System;
using System.Globalization;

using Dalvato.Go.Alarms;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Common.Serialization;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;

using AlarmStatus = Dalvato.Go.Alarms.AlarmStatus;

namespace Dalvato.Go.Backend.Api.Mappers.Ews
{
    /// <summary>
    /// Maps alarms, parameters, points and history values to the EWS DTOs, with labels localised
    /// through the Culture property.
    /// </summary>
    class EwsMapper
    {
        /// <summary>
        /// One facade per mapper instance, used by both Map overloads that resolve parameter names
        /// and measurement units.
        /// </summary>
        private readonly PresentationFacade _presentation = new PresentationFacade();
        /// <summary>
        /// Only the Culture property reads this provider; the overloads taking a CultureInfo
        /// argument ignore it.
        /// </summary>
        public Func<CultureInfo> CultureProvider { get; set; }

        /// <summary>
        /// Plain text output: no glyphs, no unit and no verbose form, so the value can be shown
        /// beside a separate unit field.
        /// </summary>
        public ValuePresentationOptions EwsPresentationOptions(CultureInfo culture)
        {
            // A new options object is built on each call, so a caller that changes one instance
            // does not affect the options of another.
            return new ValuePresentationOptions
            {
                Culture = culture,
                Fallback = true,
                UseGlyphs = false,
                IncludeMeasurementUnit = false,
                UseMetadataGlyphs = false,
                AsNumber = false,
                Pattern = "{0}",
                AllowVerbose = false
            };
        }

        public EwsAlarmEventsTypeDto GetAlarmEventsType(
            HistoricalAlarmInstance historicalInstance,
            AlarmStatus status,
            LeanResourceDescriptor resourceDescriptor,
            Go.BusinessObjects.Ids.DeviceCoordinates deviceCoordinates)
        {
            // A disabled external state wins over the internal state and always gives Disabled.
            EwsAlarmStatusEnum state = Map(status.Value);

            // Assigned in every branch of the switch below, so it is always set before it is used.
            string message;

            // Each EWS state picks a localised prefix for the message; for example, an Active
            // internal state maps to Active and takes the BEGIN text.
            switch (state)
            {
                case EwsAlarmStatusEnum.Acknowledged:
                    message = DictionaryConstants.ACKNOWLEDGED_INTERNAL_ALARM_STATE[Culture];
                    break;
                case EwsAlarmStatusEnum.Active:
                    message = DictionaryConstants.BEGIN[Culture];
                    break;
                case EwsAlarmStatusEnum.Normal:
                    message = DictionaryConstants.END[Culture];
                    break;
                // Reset uses the same end text as Normal.
                case EwsAlarmStatusEnum.Reset:
                    message = DictionaryConstants.END[Culture];
                    break;
                case EwsAlarmStatusEnum.Disabled:
                    message = DictionaryConstants.DISABLED[Culture];
                    break;
                default:
                    message = "Err";
                    break;
            }

            // Falls back to the translated resource id when the alias is blank or whitespace.
            string name = !string.IsNullOrWhiteSpace(resourceDescriptor.Alias)
                ? resourceDescriptor.Alias
                : Translation.ResourceId(Culture, resourceDescriptor.Id);
            // Used both as the message suffix and as SourceName. An alias such as Pump gives "Pump
            // [" followed by the id's text and "]".
            string meta = $"{name} [{resourceDescriptor.Id}]";

            // Acknowledgeable is "1" only while the internal state is Active, so Confirmed,
            // Sleeping or Suppressed alarms give "0". A null priority becomes an empty string.
            // SourceId joins the coordinates' text, "/alm-" and the resource id.
            return new EwsAlarmEventsTypeDto
            {
                Acknowledgeable = status.Value.Internal == Go.BusinessObjects.AlarmInternalState.Active ? "1" : "0",
                Id = status.PersistenceState.Id.ToString(),
                Message = message + " " + meta,
                Priority = historicalInstance.Instance.Priority?.ToString() ?? "",
                SourceId = $"{deviceCoordinates}/alm-{resourceDescriptor.Id}",
                SourceName = meta,
                State = state,
                TimeStampOccurrenceLocal = historicalInstance.Instance.Created,
                TimeStampTransitionLocal = status.Timestamp,
                Type = AlarmEventType(resourceDescriptor,deviceCoordinates)
            };
        }

        public EwsParameterDto Map(DeviceParameterAbstractInstance p, CultureInfo culture)
        {
            // A null parameter gives a null DTO rather than an exception.
            if (p == null)
            {
                return null;
            }

            // Passes an empty string where the point overload passes the descriptor's custom unit
            // text, so only the parameter's unit code is resolved.
            string measurementUnit = _presentation.MeasurementUnit(culture, string.Empty, p.MeasurementUnit);

            // ResourceType.None is passed, so the Alarm override in the value type mapping never
            // applies to parameters.
            return new EwsParameterDto
            {
                Label = p.Label,
                Description = _presentation.ParameterName(culture, p),
                Unit = measurementUnit,
                IsWritable = p.IsWritable,
                ValueType = Map(p.ValueType, ResourceType.None)
            };
        }

        public EwsPointDto Map(
            LeanResourceDescriptor r,
            Go.BusinessObjects.Ids.DeviceCoordinates dc,
            CultureInfo culture)
        {
            if (r == null)
            {
                return null;
            }

            // Custom unit text and the selected unit code are resolved together into the single
            // Custom string below.
            string measurementUnit = _presentation.MeasurementUnit(culture, r.Unit, r.UnitCodeSelected);

            var dto = new EwsPointDto
            {
                Id = r.Id.ToString(),
                Description = new LeanDescriptionDto
                {
                    Alias = r.Alias,
                    Original = Translation.ResourceId(culture, r.Id)
                },
                Kind = Map(r.TheoreticalResourceType),
                LoggedHistorical = r.LoggedHistorical,
                LoggedQuick = r.LoggedQuick,
                Order = r.OrderIndex,
                Unit = new LeanUnitDto
                {
                    Custom = measurementUnit,
                    Option = r.UnitCodeSelected
                }
            };

            // The live value key is the device coordinates combined with the resource id, the same
            // form LeanResourceMapper uses.
            var linkId = dc + r.Id;
            var rv = TheSupervisor.Instance.Lean.GetCurrentValue(linkId);

            // Without a live value the DTO is returned with ValueType and RawValue left at their
            // defaults.
            if (rv == null)
            {
                return dto;
            }

            // The theoretical type is passed so alarm points report Boolean even when the live
            // resource has another value type.
            dto.ValueType = Map(rv.Resource.ValueType, r.TheoreticalResourceType);
            dto.RawValue = rv.AsObject;

            return dto;
        }

        public EwsHistoricalValueDto Map(HistoricalResourceValueTimed historicalValue)
        {
            // The value is formatted with the invariant culture, so 21.5 is always sent as "21.5"
            // and never as "21,5", whatever Culture returns.
            return new EwsHistoricalValueDto
            {
                Timestamp = historicalValue.Timestamp,
                Value = historicalValue.NumericValue.ToString(CultureInfo.InvariantCulture),
                State = MapHistoryValueState(historicalValue)
            };
        }

        /// <summary>
        /// Order matters: a fault wins over a valid flag, and valid wins over missing or
        /// unavailable. Flags not covered here fall through to OK.
        /// </summary>
        public EwsValueStatusEnum Map(ValueStatus status)
        {
            // A status carrying both Fault and ValidValue returns Error here, because this check
            // runs first.
            if (status.Is(ValueStatus.Fault))
            {
                return EwsValueStatusEnum.Error;
            }

            if (status.Is(ValueStatus.ValidValue))
            {
                return EwsValueStatusEnum.Good;
            }

            // Only reached when neither Fault nor ValidValue is set; for example,
            // MissingAcquisition alone gives Offline.
            if (status.Is(ValueStatus.MissingAcquisition) || status.Is(ValueStatus.NotAvailable))
            {
                return EwsValueStatusEnum.Offline;
            }

            // Exact equality, not a flag test, so only a status with no other flags matches.
            if (status == ValueStatus.Undefined)
            {
                return EwsValueStatusEnum.Uncertain;
            }

            return EwsValueStatusEnum.Good;
        }

        /// <summary>
        /// Read on every use, so each label follows the provider's current culture; with no
        /// provider, or a provider returning null, en-GB is used.
        /// </summary>
        private CultureInfo Culture => CultureProvider?.Invoke() ?? DefaultCulture;

        /// <summary>
        /// Static and readonly, so all mapper instances share one en-GB culture object.
        /// </summary>
        private static readonly CultureInfo DefaultCulture = new CultureInfo("en-GB");

        private string AlarmEventType(LeanResourceDescriptor descriptor, Go.BusinessObjects.Ids.DeviceCoordinates coordinates)
        {
            // The special resource ids are checked before the interface coordinates, so they are
            // classed the same on any interface.
            if (descriptor.Id == Go.BusinessObjects.Ids.ResourceId.NoLink)
            {
                return DictionaryConstants.Communication[Culture];
            }

            if (descriptor.Id == Go.BusinessObjects.Ids.ResourceId.DeviceChanged)
            {
                return DictionaryConstants.Configuration[Culture];
            }

            // Interface checks apply only to ordinary resource ids.
            if (coordinates.InterfaceCoordinates == Go.BusinessObjects.Ids.InterfaceCoordinates.SystemInterfaceCoordinates)
            {
                return DictionaryConstants.Supervisor[Culture];
            }

            if (coordinates.InterfaceCoordinates == Go.BusinessObjects.Ids.InterfaceCoordinates.AlgorithmsInterfaceCoordinates)
            {
                return DictionaryConstants.Algorithm[Culture];
            }

            // Any other interface coordinates, such as those of a physical device, are classed as
            // Equipment.
            return DictionaryConstants.Equipment[Culture];
        }

        /// <summary>
        /// Sleeping and Suppressed both become Reset, and an internal state not listed throws,
        /// which fails GetAlarmEventsType.
        /// </summary>
        private EwsAlarmStatusEnum Map(AlarmValue alarmValue)
        {
            // Checked before the internal state, so a disabled alarm that is also Active still
            // reports Disabled.
            if (alarmValue.External == Go.BusinessObjects.ResourceExternalState.Disabled)
            {
                return EwsAlarmStatusEnum.Disabled;
            }

            switch (alarmValue.Internal)
            {
                case Go.BusinessObjects.AlarmInternalState.Sleeping:
                case Go.BusinessObjects.AlarmInternalState.Suppressed:
                // Undefined is reported as Reset, not as an error.
                case Go.BusinessObjects.AlarmInternalState.Unknown:
                    return EwsAlarmStatusEnum.Reset;
                case Go.BusinessObjects.AlarmInternalState.Active:
                    return EwsAlarmStatusEnum.Active;
                case Go.BusinessObjects.AlarmInternalState.Confirmed:
                    return EwsAlarmStatusEnum.Acknowledged;
                default:
                    throw new ArgumentOutOfRangeException(nameof(alarmValue.Internal));
            }
        }

        private EwsDataValueType Map(DataValueType dataValueType, ResourceType resourceType)
        {
            // Alarm points are always reported as Bool, whatever their data value type.
            if (resourceType == ResourceType.Alarm)
            {
                return EwsDataValueType.Boolean;
            }

            // Enumeration values are sent as String, and Variable is sent as Boolean together with
            // Boolean.
            switch (dataValueType)
            {
                case DataValueType.Alphanumeric:
                    return EwsDataValueType.String;
                case DataValueType.Decimal:
                    return EwsDataValueType.Double;
                case DataValueType.Enumeration:
                    return EwsDataValueType.String;
                case DataValueType.Int:
                    return EwsDataValueType.Integer;
                case DataValueType.Time:
                    return EwsDataValueType.Datetime;
                case DataValueType.Boolean:
                case DataValueType.Variable:
                    return EwsDataValueType.Boolean;
                // A data value type not listed throws, which fails the parameter or point mapping
                // that asked for it.
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataValueType), dataValueType, null);
            }
        }

        private EwsResourceKind Map(ResourceType type)
        {
            // Input and non-input variants share one kind; for example, AnalogInput and Analog
            // both give Analog.
            switch (type)
            {
                case ResourceType.None:
                    return EwsResourceKind.None;
                case ResourceType.Analog:
                case ResourceType.AnalogInput:
                    return EwsResourceKind.Analog;
                case ResourceType.Digital:
                case ResourceType.DigitalInput:
                    return EwsResourceKind.Digital;
                case ResourceType.Status:
                    return EwsResourceKind.Status;
                case ResourceType.Alarm:
                    return EwsResourceKind.Alarm;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private EwsValueStatusEnum MapHistoryValueState(HistoricalResourceValueTimed historicalValue)
        {
            // A fatal error wins over every other history state; error history states come next,
            // and only then the value status.
            if (historicalValue.FatalError)
            {
                return EwsValueStatusEnum.Error;
            }

            // History states other than the three error dates fall through to the value status.
            switch (historicalValue.Historical)
            {
                case HistoricalStatus.ErrorAtThisDate:
                case HistoricalStatus.ErrorBeforeThisDate:
                case HistoricalStatus.ErrorAfterThisDate:
                    return EwsValueStatusEnum.Error;
            }

            // For example, a non-fatal record with no history error whose internal status is
            // NotAvailable gives Offline.
            return Map(historicalValue.Internal);
        }
    }
}
