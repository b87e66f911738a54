/*
 * Produces the list-row DTO for a historical alarm instance and, when the settings ask for it,
 * attaches the full detail from the injected detail mapper, passing the same settings list along.
 * The device name falls back to the alarm coordinates' device text when the instance has no
 * device. End date, duration and suppressed time become empty strings when they do not apply. An
 * icon state is derived from begin, end and the profile's interval.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Alarms;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Alarms
{
    public class HistoricalAlarmInstanceMapper : BaseMapper<HistoricalAlarmInstance, HistoricalAlarmInstanceDto, HistoricalAlarmInstanceMapperSettings>
    {
        /// <summary>
        /// May be null, in which case Detail is left unset even when MapDetail is true.
        /// </summary>
        private readonly HistoricalAlarmInstanceDetailMapper _detailMapper;
        /// <summary>
        /// Passed to AlarmFormatter.GetAlarmName to build the displayed alarm name.
        /// </summary>
        private readonly IAlarmComputer _alarmComputer;

        public HistoricalAlarmInstanceMapper(HistoricalAlarmInstanceDetailMapper detailMapper, IAlarmComputer alarmComputer)
        {
            this._detailMapper = detailMapper;
            _alarmComputer = alarmComputer;
        }

        protected override HistoricalAlarmInstanceDto OnMap(HistoricalAlarmInstance alarmInstance, HistoricalAlarmInstanceDto initialDto, HistoricalAlarmInstanceMapperSettings settings, List<MapperSettings> settingsList)
        {
            // A null instance yields an empty DTO instead of an exception.
            if (alarmInstance == null)
            {
                return new HistoricalAlarmInstanceDto();
            }

            var culture = settings.GetCulture(settingsList);

            DateTime? begin = alarmInstance.Instance.Begin;
            DateTime? end = alarmInstance.Instance.End;
            var device = alarmInstance.Device;
            // The coordinates are converted to resource form once and used both for AlarmCode and
            // for the device-name fallback.
            var alarmCoords = alarmInstance.Instance.AlarmCoordinates.ToResource();

            // SuppressedTime is filled only for a positive Suppressed span and Duration only once
            // the instance is no longer open; otherwise both are empty strings, as is EndDate when
            // End is null.
            var dto = new HistoricalAlarmInstanceDto
            {
                Id = alarmInstance.Instance.PersistenceState.Id,
                DeviceName = device != null ? DeviceFormatter.Name(device, NamingPriority.LongAlias, false) : alarmCoords.DeviceCoordinates.ToString(),
                AlarmCode = alarmCoords.ResourceId.ToString(),
                HasNote = !string.IsNullOrEmpty(alarmInstance.Instance.Note),
                AlarmName = AlarmFormatter.GetAlarmName(culture, alarmInstance, _alarmComputer),
                SuppressedTime = alarmInstance.Suppressed > TimeSpan.Zero ? AlarmFormatter.TranslateAlarmElapsedTime(culture, alarmInstance.Suppressed) : "",
                EndDate = end?.ToString(culture) ?? "",
                Duration = !alarmInstance.Instance.IsOpen ? AlarmFormatter.TranslateAlarmElapsedTime(culture, alarmInstance.Duration) : "",
                Created = alarmInstance.Instance.Created.ToString(culture),
                IconState = ComputeAlarmIconState(begin, end, settings.Profile)
            };

            // Detail mapping is opt-in. The detail mapper receives settingsList rather than the
            // typed settings and resolves its own culture from it.
            if (settings.MapDetail && this._detailMapper != null)
            {
                dto.Detail = this._detailMapper.Map(alarmInstance, settingsList);
            }

            return dto;
        }

        /// <summary>
        /// Checks run in order: no profile gives None, no begin (still suppressed) gives Suppressed, and an
        /// end that is missing or after the profile interval's Until gives Active; everything
        /// else is Ended.
        /// </summary>
        private static AlarmIconState ComputeAlarmIconState(DateTime? begin, DateTime? end, HistoricalAlarmProfile profile)
        {
            if (profile == null)
            {
                return AlarmIconState.None;
            }

            if (!begin.HasValue)
            {
                return AlarmIconState.Suppressed;
            }

            // The comparison is strict: with Until at 12:00, an end at 11:30 or exactly 12:00
            // gives Ended, while an end at 12:30 gives Active.
            if (!end.HasValue || end > profile.Interval.Until)
            {
                return AlarmIconState.Active;
            }

            return AlarmIconState.Ended;
        }
    }

    /// <summary>
    /// Profile only feeds the icon state, which is None when it is missing. MapDetail decides
    /// whether the nested detail DTO is built.
    /// </summary>
    public class HistoricalAlarmInstanceMapperSettings : LocalizedMapperSettings
    {
        public HistoricalAlarmProfile Profile { get; set; }
        public bool MapDetail { get; set; }
    }
}
