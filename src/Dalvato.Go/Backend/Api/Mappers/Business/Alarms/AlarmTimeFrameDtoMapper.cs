/*
 * Turns a timeframe into its DTO, with a translated name and two descriptions, a short one for the
 * overview and a full one for Description, in the culture resolved from the settings list. Common
 * fields are copied for every type. A switch on Type adds day bounds and a continuity flag for
 * weekly and monthly timeframes, while daily and always types add nothing. Hours and minutes are
 * sent as separate strings.
 */
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Alarms
{
    public class AlarmTimeFrameDtoMapper : BaseMapper<AbstractTimeframe, AlarmTimeFrameDto, LocalizedMapperSettings>
    {
        protected override AlarmTimeFrameDto OnMap(AbstractTimeframe interval, AlarmTimeFrameDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            // The culture is resolved from the settings list, so it follows whatever a parent
            // mapper passed in, such as the category mapper.
            CultureInfo cultureInfo = settings.GetCulture(settingsList);

            var dto = new AlarmTimeFrameDto()
                      {
                          IsEnabled = interval.IsEnabled,
                          IsTimeFrameOfTypeAlways = interval.Type == TimeframeType.Always,
                          OverviewShortDescription = Translation.TimeframeDescription(cultureInfo, interval, true),
                          OverviewTranslatedName = Translation.TimeframeName(cultureInfo, interval),
                          
                      };


            dto.Name = interval.Name;

            // Times are split into unpadded strings: 08:05 becomes "8" and "5", because
            // int.ToString adds no leading zero.
            dto.FromTimeH = interval.FromTime.Hour.ToString();
            dto.FromTimeM = interval.FromTime.Minute.ToString();
            dto.ToTimeH = interval.ToTime.Hour.ToString();
            dto.ToTimeM = interval.ToTime.Minute.ToString();
            // Type is sent as the enum's integer value, the same value the switch below dispatches
            // on.
            dto.Type = (int) interval.Type;
            dto.Id = interval.PersistenceState.Id;

            switch (interval.Type)
            {
                case TimeframeType.Weekly:
                    // The as-cast handles an object whose Type says Weekly but which is not a
                    // WeeklyTimeframe; that object keeps the DTO defaults for the day fields.
                    var week = interval as WeeklyTimeframe;
                    if (week != null)
                    {
                        // The flag is inverted: week.IsContinuous true gives 0 and false gives 1.
                        dto.IsContinuous = System.Convert.ToInt16(week.IsContinuous == false ? 1 : 0);
                        // Weekly bounds go to FromDayWeek/ToDayWeek as shorts; monthly bounds use
                        // the separate FromDayMonth/ToDayMonth fields.
                        dto.FromDayWeek = System.Convert.ToInt16(week.FromDay);
                        dto.ToDayWeek = System.Convert.ToInt16(week.ToDay);
                    }
                    break;
                case TimeframeType.Monthly:
                    var monthly = interval as MonthlyTimeframe;
                    if (monthly != null)
                    {
                        // Same inversion as the weekly branch: a continuous monthly timeframe
                        // yields 0.
                        dto.IsContinuous = System.Convert.ToInt16(monthly.IsContinuous == false ? 1 : 0);
                        dto.FromDayMonth = System.Convert.ToInt16(monthly.FromDay);
                        dto.ToDayMonth = System.Convert.ToInt16(monthly.ToDay);
                    }
                    break;
                // These types add no extra fields, and any Type value not listed also leaves them
                // unset.
                case TimeframeType.Daily:
                case TimeframeType.Always:
                    break;
            }

            // The full description (false) is built last; the short variant (true) was already
            // used for OverviewShortDescription.
            dto.Description = Translation.TimeframeDescription(cultureInfo, interval, false);
            return dto;
        }
    }
}
