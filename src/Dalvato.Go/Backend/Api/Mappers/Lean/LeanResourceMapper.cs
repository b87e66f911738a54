/*
 * Converts lean resource descriptors into point DTOs for the API and writes edited DTOs back onto
 * descriptors. Map reads the live value from the supervisor, builds an alarm or resource DTO in
 * basic or extended form, then fills the shared fields and formats the value for a culture.
 * UpdateLeanPoint goes the other way and acts only on DTOs carrying the extension interface;
 * before overwriting the fields it compares, it flags acquisition and alarm profile changes on the
 * descriptor's Mutation. Private Map overloads convert virtual alarms and alarm limits in both
 * directions and turn resource types into kind strings.
 */
using System;
using System.Drawing;
using System.Linq;

using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Common.Serialization;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Mappers.Lean
{
    class LeanResourceMapper
    {
        /// <summary>
        /// Returns null for a null descriptor. isExtended picks the extended DTO type, which also
        /// receives the ILeanPointExtensionDto fields.
        /// </summary>
        public LeanPointDto Map(LeanResourceDescriptor r, Go.BusinessObjects.Ids.DeviceCoordinates dc, bool isExtended, System.Globalization.CultureInfo culture)
        {
            if (r == null)
            {
                return null;
            }

            // The current value is keyed by the device coordinates combined with the descriptor
            // id.
            var rv = TheSupervisor.Instance.Lean.GetCurrentValue(dc + r.Id);

            LeanPointDto dto;

            // The descriptor's theoretical resource type, not the type of the live value, decides
            // between an alarm DTO and a resource DTO.
            if (r.TheoreticalResourceType == ResourceType.Alarm)
            {
                // If the current value is not an AlarmStateResourceValue, alarmValue is null, and
                // State, ActiveSince and InstanceId are filled from null.
                var alarmValue = rv as AlarmStateResourceValue;
                LeanAlarmDto alarmDto;

                if (isExtended)
                {
                    alarmDto = new LeanAlarmExtendedDto
                    {
                        AlarmDelay = r.AlarmDelay
                    };
                }
                else
                {
                    alarmDto = new LeanAlarmDto();
                }

                dto = alarmDto;

                alarmDto.State = Map(alarmValue?.Last);
                alarmDto.ActiveSince = alarmValue?.AwakeSince?.ToUniversalTime();
                alarmDto.InstanceId = alarmValue?.Alarm?.CurrentInstance?.PersistenceState.Id;
            }
            else
            {
                // The chart color is sent only when charting is on; otherwise it stays null.
                string chartColor = r.Chart ? ColorConversion.ToHtml(r.ChartColor) : null;
                LeanResourceDto valueDto;

                if (isExtended)
                {
                    valueDto = new LeanResourceExtendedDto
                    {
                        ChartColor = chartColor,
                        Energy = r.Energy,
                        Haccp = r.Haccp,
                        LoggedHistorical = r.LoggedHistorical,
                        LoggedQuick = r.LoggedQuick,
                        VirtualAlarm = Map(r.VirtualAlarm)
                    };
                }
                else
                {
                    valueDto = new LeanResourceDto();
                }

                dto = valueDto;

                valueDto.Unit = new LeanUnitDto
                {
                    Custom = r.Unit,
                    Option = r.UnitCodeSelected
                };
                valueDto.UnitOptions = r.UnitCodes;
            }

            SetBaseProperties(r, dto);
            // Base fields go on every DTO. The extension fields are set only when the DTO
            // implements ILeanPointExtensionDto, because SetExtendedProperties returns early on
            // null.
            SetExtendedProperties(r, dto as ILeanPointExtensionDto);

            // The displayed value uses the usual presentation options for the given culture.
            dto.Value = Presentation.Common.ResourceFormatter.Value(rv, Dalvato.Go.Business.Presentation.ValuePresentationOptions.Usual(culture));

            return dto;
        }

        /// <summary>
        /// Does nothing for a null descriptor or for a DTO without the extension interface, so
        /// basic DTOs never change the descriptor.
        /// </summary>
        public void UpdateLeanPoint(LeanResourceDescriptor r, LeanPointDto dto)
        {
            if (r == null)
            {
                return;
            }

            ILeanPointExtensionDto extension = dto as ILeanPointExtensionDto;

            if (extension == null)
            {
                return;
            }

            // Compared before Acquired is overwritten below; doing it afterwards would always
            // record no change.
            r.Mutation.AcquisitionProfileChanged = r.Acquired != extension.Enabled;

            // dto.Description must be set, because its Alias is read here without a null check.
            r.Alias = dto.Description.Alias;
            r.Acquired = extension.Enabled;

            // A null or empty color string resets the chart color to Color.Empty.
            r.ChartColor = string.IsNullOrEmpty(extension.ChartColor) ? Color.Empty : ColorConversion.FromHtml(extension.ChartColor);
            r.Pinned = extension.Pinned;
            r.Starred = extension.Starred;

            r.SetCustomTags(extension.Tags);

            // Unit, order, logging and virtual alarm settings come only from resource DTOs; alarm
            // DTOs carry only the delay.
            if (dto is LeanResourceExtendedDto resourceDto)
            {
                r.Energy = resourceDto.Energy;
                r.Haccp = resourceDto.Haccp;
                r.LoggedHistorical = resourceDto.LoggedHistorical;
                r.LoggedQuick = resourceDto.LoggedQuick; 
                r.OrderIndex = resourceDto.Order;

                // A null Unit leaves the selected unit code and the custom unit as they were.
                if (resourceDto.Unit != null)
                {
                    r.UnitCodeSelected = resourceDto.Unit.Option;
                    r.Unit = resourceDto.Unit.Custom;
                }

                // A null virtual alarm in the DTO clears the descriptor's virtual alarm.
                r.VirtualAlarm = Map(resourceDto.VirtualAlarm);
            }
            else if (dto is LeanAlarmExtendedDto alarmDto)
            {
                // Uses the same compare-then-assign order as the acquisition flag.
                r.Mutation.AlarmProfileChanged = r.AlarmDelay != alarmDto.AlarmDelay;
                r.AlarmDelay = alarmDto.AlarmDelay;
            }
        }

        /// <summary>
        /// DTO-to-business direction. Null maps to null, and each limit goes through the
        /// LeanAlarmLimit overload.
        /// </summary>
        private LeanVirtualAlarm Map(LeanVirtualAlarmDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new LeanVirtualAlarm
            {
                High = Map(dto.High),
                Low = Map(dto.Low),
                MinimumEnergy = dto.MinimumEnergy,
                MinimumPersistence = dto.MinimumPersistence
            };
        }

        private LeanAlarmLimit Map(LeanAlarmLimitDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new LeanAlarmLimit
            {
                Threshold = dto.Threshold,
                Alias = dto.Alias,
                Category = dto.Category,
                Differential = dto.Differential
            };
        }

        /// <summary>
        /// Public and static so other code can share the alarm state labels; null and Unknown
        /// both give "unknown", and any state not listed throws.
        /// </summary>
        public static string Map(Go.BusinessObjects.AlarmInternalState? state)
        {
            if (state == null)
            {
                return "unknown";
            }

            switch (state)
            {
                case Go.BusinessObjects.AlarmInternalState.Unknown:
                    return "unknown";
                case Go.BusinessObjects.AlarmInternalState.Sleeping:
                    return "sleeping";
                case Go.BusinessObjects.AlarmInternalState.Suppressed:
                    return "suppressed";
                case Go.BusinessObjects.AlarmInternalState.Active:
                    return "active";
                case Go.BusinessObjects.AlarmInternalState.Confirmed:
                    return "confirmed";
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
        /// <summary>
        /// Input and non-input variants share a kind; for example, both Analog and AnalogInput give
        /// "analog". Any type not listed throws.
        /// </summary>
        private string Map(ResourceType type)
        {
            switch (type)
            {
                case ResourceType.None:
                    // None maps to an empty string, so clients see no kind rather than an
                    // error.
                    return "";
                case ResourceType.Analog:
                case ResourceType.AnalogInput:
                    return "analog";
                case ResourceType.Digital:
                case ResourceType.DigitalInput:
                    return "digital";
                case ResourceType.Status:
                    return "status";
                case ResourceType.Alarm:
                    return "alarm";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Business-to-DTO counterpart of the overload above, which also passes null through.
        /// </summary>
        private LeanVirtualAlarmDto Map(LeanVirtualAlarm a)
        {
            if (a == null)
            {
                return null;
            }

            return new LeanVirtualAlarmDto
            {
                MinimumEnergy = a.MinimumEnergy,
                MinimumPersistence = a.MinimumPersistence,
                High = Map(a.High),
                Low = Map(a.Low)
            };
        }

        private LeanAlarmLimitDto Map(LeanAlarmLimit l)
        {
            if (l == null)
            {
                return null;
            }

            return new LeanAlarmLimitDto
            {
                Threshold = l.Threshold,
                Differential = l.Differential,
                Alias = l.Alias,
                Category = l.Category
            };
        }

        /// <summary>
        /// Id and Description.Original both hold the descriptor id as text, while Alias holds the
        /// name the user set.
        /// </summary>
        private void SetBaseProperties(LeanResourceDescriptor r, LeanPointDto baseDto)
        {
            baseDto.Id = r.Id.ToString();
            baseDto.Description = new LeanDescriptionDto
            {
                Alias = r.Alias,
                Original = r.Id.ToString()
            };
            baseDto.Kind = Map(r.TheoreticalResourceType);
            baseDto.Order = r.OrderIndex;
        }

        private void SetExtendedProperties(LeanResourceDescriptor r, ILeanPointExtensionDto extensionDto)
        {
            if (extensionDto == null)
            {
                return;
            }

            extensionDto.Enabled = r.Acquired;
            extensionDto.Pinned = r.Pinned;
            extensionDto.Starred = r.Starred;
            // Missing custom tags are sent as an empty array, never as null.
            extensionDto.Tags = r.CustomTags?.ToArray() ?? Array.Empty<string>();
            // Mirrors the chart color rule in Map: null unless Chart is on.
            extensionDto.ChartColor = r.Chart ? ColorConversion.ToHtml(r.ChartColor) : null;
        }
    }
}
