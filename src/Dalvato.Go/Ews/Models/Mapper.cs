/*
 * Turns backend DTOs into the EWS schema objects the service returns, through a set of static
 * methods. Item ids come from CoordinateSetModel, so one device coordinate and point id yield a
 * value id plus alm- and hst- prefixed ids, and alarm and trend items point back at their value
 * item. Point names prefer a non-blank alias over the original description, timestamps are
 * converted to UTC, and backend enums become numeric text. Value types map to fixed lowercase
 * names and an unknown type throws, while an unparseable alarm state falls back to 0.
 */
using System;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Ews.Models.Ews;
using ResultType = Dalvato.Go.Ews.Models.Ews.ResultType;

namespace Dalvato.Go.Ews.Models
{
    /// <summary>
    /// Maps Backend to Ews and Ews to Backend models.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// The message only explains failure causes; Success is copied from the backend unchanged,
        /// so a result can be unsuccessful with an empty message when neither flag is set.
        /// </summary>
        public static ResultType MapAlarmEventAcknowledgeResult(EwsAcknowledgedAlarmDto alarmEventAcknowledge)
        {
            // When both flags are set, the invalid id message wins because it is assigned last.
            var message = "";
            if (alarmEventAcknowledge.AlreadyAcknowledged)
            {
                message = FaultCodes.AlreadyAcknowledged.HumanReadable;
            }
            if (alarmEventAcknowledge.InvalidId)
            {
                message = FaultCodes.InvalidId.HumanReadable;
            }

            return new ResultType
            {
                Id = alarmEventAcknowledge.Id,
                Success = alarmEventAcknowledge.Success,
                Message = message,
            };
        }

        /// <summary>
        /// ToUniversalTime treats the backend times as local unless their Kind is already Utc, in
        /// which case they pass through unchanged.
        /// </summary>
        public static AlarmEventsType MapAlarmEventsType(EwsAlarmEventsTypeDto backend)
        {
            return new AlarmEventsType
            {
                Acknowledgeable = backend.Acknowledgeable == "1",
                ID = backend.Id,
                Message = backend.Message,
                Priority = backend.Priority,
                SourceID = backend.SourceId,
                SourceName = backend.SourceName,
                State = ((int)backend.State).ToString(),
                TimeStampTransition = backend.TimeStampTransitionLocal.ToUniversalTime(),
                TimeStampOccurrence = backend.TimeStampOccurrenceLocal.ToUniversalTime(),
                Type = backend.Type,
            };
        }

        public static AlarmItemType MapAlarmItemType(string deviceCoordinates, EwsPointDto point)
        {
            // The alias is used when present, otherwise the original description.
            var description = string.IsNullOrWhiteSpace(point.Description.Alias) ? point.Description.Original : point.Description.Alias;
            var id = CoordinateSetModel.ToAlarmId(deviceCoordinates, point.Id);
            var itemId = CoordinateSetModel.ToValueId(deviceCoordinates, point.Id);
            // Unparseable raw values map to state 0.
            var state = MapAlarmItemState(point.RawValue);

            // Name and Description carry an [Alarm] tag so the item stands apart from the value
            // item of the same point, e.g. "Pump [Alarm]" and "Pump [Alarm] [ABC00001]".
            return new AlarmItemType
            {
                Id = id,
                ValueItemId = itemId,
                Name = $"{description} [Alarm]",
                Description = $"{description} [Alarm] [{point.Id}]",
                State = state.ToString()
            };
        }

        /// <summary>
        /// The four subfolder ids append val, hst, alm and par to the device coordinates, e.g.
        /// 12.3:4/val, matching the subfolder constants in CoordinateSetModel.
        /// </summary>
        public static ContainerItemType MapDeviceContainerItem(string deviceCoordinates, EwsDeviceHeaderDto device)
        {
            return new ContainerItemType
            {
                Id = deviceCoordinates,
                Name = MapDeviceContainerName(device),
                Description = device.ModelName,
                Type = MapDeviceContainerItemType(),
                Items = new ItemType
                {
                    ContainerItems = new[]
                    {
                        new ContainerItemSimpleType()
                        {
                            Name =  "Variables",
                            Id = CoordinateSetModel.ToValuesSubfolderId(deviceCoordinates),
                            Type = MapDeviceContainerItemType()
                        },
                        new ContainerItemSimpleType()
                        {
                            Name =  "Trends",
                            Id = CoordinateSetModel.ToTrendsSubfolderId(deviceCoordinates),
                            Type = MapDeviceContainerItemType()
                        },
                        new ContainerItemSimpleType()
                        {
                            Name = "Alarms",
                            Id = CoordinateSetModel.ToAlarmsSubfolderId(deviceCoordinates),
                            Type = MapDeviceContainerItemType()
                        },
                        new ContainerItemSimpleType()
                        {
                            Name =  "Parameters",
                            Id = CoordinateSetModel.ToParametersSubfolderId(deviceCoordinates),
                            Type = MapDeviceContainerItemType()
                        },
                    }
                }
            };
        }

        /// <summary>
        /// Unlike MapDeviceContainerItem, the id comes from device.Coordinates and no subfolders
        /// are listed.
        /// </summary>
        public static ContainerItemSimpleType MapDeviceContainerItemSimple(EwsDeviceHeaderDto device)
        {
            return new ContainerItemSimpleType
            {
                Id = device.Coordinates,
                Name = MapDeviceContainerName(device),
                Description = device.ModelName,
                Type = MapDeviceContainerItemType()
            };
        }

        /// <summary>
        /// Every container and subfolder built here shares this one type string.
        /// </summary>
        public static string MapDeviceContainerItemType()
        {
            return "folder";
        }

        /// <summary>
        /// Trend items are always typed double, whatever the point's own value type; Unit is null
        /// when the point has no unit object.
        /// </summary>
        public static HistoryItemType MapHistoryItemType(string deviceCoordinates, EwsPointDto point)
        {
            var description = string.IsNullOrWhiteSpace(point.Description.Alias) ? point.Description.Original : point.Description.Alias;
            var id = CoordinateSetModel.ToTrendId(deviceCoordinates, point.Id);
            var itemId = CoordinateSetModel.ToValueId(deviceCoordinates, point.Id);
            return new HistoryItemType
            {
                Id = id,
                ValueItemId = itemId,
                Name = $"{description} [Log]",
                Description = $"{description} [Log] [{point.Id}]",
                Unit = point.Unit?.Custom,
                Type = "double"
            };
        }

        /// <summary>
        /// backend.ValueChangedEvents must not be null, since Select is called on it directly; the
        /// empty Metadata array is stored as null by its setter, so no Metadata element is written.
        /// </summary>
        public static ItemChangedEvents MapItemChangedEvents(EwsItemChangedEventsDto backend)
        {
            // Only value changes are mapped; alarm, hierarchy and system events are always sent
            // empty.
            return new ItemChangedEvents
            {
                AlarmEvents = new ArrayOfAlarmEventType
                {
                    AlarmEvent = Array.Empty<AlarmEventsType>(),
                    Metadata = Array.Empty<MetaModelType>(),
                },
                ValueChangedEvents = backend.ValueChangedEvents.Select(MapValueChangedEventType).ToArray(),
                HierarchyChangedEvents = Array.Empty<HierarchyChangedEventType>(),
                SystemEvents = Array.Empty<SystemEventsType>()
            };
        }

        /// <summary>
        /// Parameter items use the description as is, with no alias fallback, and report Writeable
        /// "1" when the backend marks them writable; Forceable is always "0".
        /// </summary>
        public static ValueItemTypeBase MapValueItemTypeBase(string deviceCoordinates, EwsParameterDto point)
        {
            var description = point.Description;
            var id = CoordinateSetModel.ToParameterId(deviceCoordinates, point.Label);
            return new ValueItemTypeBase
            {
                Id = id,
                Name = description,
                Description = $"{description} [{point.Label}]",
                Unit = point.Unit,
                Type = Map(point.ValueType),
                Forceable = "0",
                Writeable = point.IsWritable ? "1" : "0",
            };
        }

        public static ValueItemTypeBase MapValueItemTypeBase(string deviceCoordinates, EwsPointDto point)
        {
            // The alias is used when present; unlike the parameter overload, values are never
            // shown as writable.
            var description = string.IsNullOrWhiteSpace(point.Description.Alias) ? point.Description.Original : point.Description.Alias;
            // The id has no prefix, e.g. 12.3:4/ABC00001, which is the same id that alarm and
            // trend items carry as ValueItemId.
            var id = CoordinateSetModel.ToValueId(deviceCoordinates, point.Id);
            return new ValueItemTypeBase
            {
                Id = id,
                Name = description,
                Description = $"{description} [{point.Id}]",
                Unit = point.Unit?.Custom,
                Type = Map(point.ValueType),
                Forceable = "0",
                Writeable = "0",
            };
        }

        /// <summary>
        /// Gives the lowercase type names used in item Type fields, e.g. EwsDataValueType.Double
        /// becomes "double".
        /// </summary>
        private static string Map(EwsDataValueType dataType)
        {
            switch (dataType)
            {
                case EwsDataValueType.Datetime:
                    return "datetime";
                case EwsDataValueType.Boolean:
                    return "boolean";
                case EwsDataValueType.String:
                    return "string";
                case EwsDataValueType.Double:
                    return "double";
                case EwsDataValueType.Long:
                    return "long";
                case EwsDataValueType.Integer:
                    return "integer";
                default:
                    // Any new data value type must be added here, or mapping throws.
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType, null);
            }
        }

        /// <summary>
        /// Parses the raw value by enum name, ignoring case; unknown or null values fall back to 0.
        /// </summary>
        private static int MapAlarmItemState(object rawValue)
        {
            try
            {
                // A null raw value becomes "", which Enum.Parse rejects, so the catch returns 0;
                // numeric text such as "1" is also accepted and taken as the underlying enum
                // value.
                var alarmInternalState = (AlarmInternalState)Enum.Parse(typeof(AlarmInternalState), rawValue?.ToString() ?? "", true);
                switch (alarmInternalState)
                {
                    // The states under the names the business objects give them (004): Sleeping is
                    // inactive, Active has appeared and is not acknowledged, Confirmed is active and
                    // acknowledged; the others (disappeared, suppressed, unknown) count as inactive.
                    case AlarmInternalState.Sleeping:
                        return 0;
                    case AlarmInternalState.Active:
                        return 1;
                    case AlarmInternalState.Confirmed:
                        return 2;
                    default:
                        return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// With a null alias, coordinates 12.3:4 and model name Controller give "12.3:4 -
        /// Controller".
        /// </summary>
        private static string MapDeviceContainerName(EwsDeviceHeaderDto device)
        {
            // The alias is used when not null; an empty alias still wins over the built name.
            return device.Alias ?? $"{device.Coordinates} - {device.ModelName}";
        }

        /// <summary>
        /// TimeStampSpecified is copied so the timestamp is written only when the backend set it,
        /// and Value keeps the backend object as is, so its runtime type decides the element name.
        /// </summary>
        private static ValueChangedEventType MapValueChangedEventType(EwsValueChangedEventTypeDto backend)
        {
            return new ValueChangedEventType
            {
                Id = CoordinateSetModel.ToSubscriptionPointId(backend),
                State = ((int)backend.State).ToString(),
                TimeStamp = backend.TimeStamp.ToUniversalTime(),
                TimeStampSpecified = backend.TimeStampSpecified,
                Value = backend.Value
            };
        }
    }
}
