/*
 * Holds two independent mappers for profile objects. HistoricalAlarmProfileMapper flattens a
 * historical alarm profile's absolute and relative intervals into DTO fields.
 * ResourceProfileMapper builds a ProfileDto for a dropdown entry and fills the profile details
 * only when a profile is given.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Shared.Dto.Business;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Profiles
{
    public class HistoricalAlarmProfileMapper : BaseMapper<HistoricalAlarmProfile, HistoricalAlarmProfileDto,MapperSettings>
    {
        /// <summary>
        /// Both the absolute and the relative interval are copied whatever IsAbsolute says, and the
        /// interval type is sent as its integer value; Absolute and Interval are read without null
        /// checks.
        /// </summary>
        protected override HistoricalAlarmProfileDto OnMap(HistoricalAlarmProfile input, HistoricalAlarmProfileDto initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            return new HistoricalAlarmProfileDto()
            {
                IsAbsolute = input.IsAbsolute,
                AbsoluteIntervalSince = input.Absolute.Since,
                AbsoluteIntervalUntil = input.Absolute.Until,
                IntervalSince = input.Interval.Since,
                IntervalUntil = input.Interval.Until,
                HistoricalIntervalType = (int) input.HistoricalIntervalType,
                ShowSuppressedToo = input.ShowSuppressedToo,
            };
        }
    }

    public class ResourceProfileMapper
    {
        public ProfileDto MapToDto(IResourceProfile x, string dropDownName, string dropDownKey)
        {
            var profileDto = new ProfileDto();

            profileDto.SurrogateIdDropDownKey = dropDownKey;
            profileDto.NameDropDownText = dropDownName;

            // With a null profile the DTO carries only the dropdown key and text, and its other
            // fields keep their defaults.
            if (x != null)
            {
                profileDto.IsHaccp = x.IsHaccp;
                profileDto.IsReadOnly = x.IsReadOnly;
                profileDto.Name = x.Name;
                profileDto.SurrogateId = x.SurrogateId;
            }

            return profileDto;
        }
    }
}
