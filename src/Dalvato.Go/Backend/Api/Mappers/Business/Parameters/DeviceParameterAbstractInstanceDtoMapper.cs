/*
 * Turns a DeviceParameterAbstractInstance into a DeviceParameterAbstractInstanceDto, with values
 * rendered as strings for the culture taken from ParameterMapperSettings. ParameterFormatter
 * formats the limits, the default and the last-read value, ResourceFormatter supplies the unit
 * text, and transcoding rows become id/name pairs. VariableOnly drops the descriptive parts, while
 * label, unit, limits and last read are always filled. An AlgorithmParameter also gets a
 * DeviceAlgorithmParameterDto with its own raw limit strings.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Presentation.Common;
using ParameterFormatter = Dalvato.Go.Presentation.Common.ParameterFormatter;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Parameters
{
    public class ParameterMapperSettings : LocalizedMapperSettings
    {
        /// <summary>
        /// When true, the description, default value, groups, transcoding table and algorithm
        /// XmlDefault are left null.
        /// </summary>
        public bool VariableOnly { get; set; }

        /// <summary>
        /// When true, the last read value is formatted with TranscodeFormat.None instead of
        /// Localized; the limits and default stay localized.
        /// </summary>
        public bool PureTranscodeValues { get; set; }
    }

    public class DeviceParameterAbstractInstanceDtoMapper : BaseMapper<DeviceParameterAbstractInstance, DeviceParameterAbstractInstanceDto, ParameterMapperSettings>
    {
        public DeviceParameterAbstractInstanceDtoMapper()
        {
        }

        /// <summary>
        /// initialDto is not used; every call builds a new DTO.
        /// </summary>
        protected override DeviceParameterAbstractInstanceDto OnMap(DeviceParameterAbstractInstance parameter, DeviceParameterAbstractInstanceDto initialDto, ParameterMapperSettings settings, List<MapperSettings> settingsList)
        {
            var culture = settings.GetCulture(settingsList);

            // The id is the index with a Par prefix, so index 12 gives Par12.
            var id = $"Par{parameter.Index}";
            var description = !settings.VariableOnly ? Translation.TranslatableDescription(culture, parameter.Description) : null;
            var label = parameter.Label;

            // When the parameter has no fixed measurement unit, the unit text lists the units
            // available for it instead.
            var unit = parameter.MeasurementUnit != null
                    ? ResourceFormatter.MeasurementUnit(culture, parameter.MeasurementUnit)
                    : ResourceFormatter.AvailableMeasurementUnits(culture, parameter);

            var valuePresentationOptions = ValuePresentationOptions.Usual(culture);

            valuePresentationOptions.UseGlyphs = false;
            valuePresentationOptions.UseMetadataGlyphs = false;

            var min = ParameterFormatter.Value(culture, parameter,
                parameter.AbstractLowerLimitValue,
                ParameterFormatter.TranscodeFormat.Localized);

            // When a limit label exists it is shown with the formatted value in brackets, so label
            // Off and value 0 give Off (0); the maximum below follows the same rule.
            var min2 = parameter.LowerLimitLabel != null
                ? parameter.LowerLimitLabel + " (" + min + ")"
                : min;

            var max = ParameterFormatter.Value(culture, parameter,
                     parameter.AbstractHigherLimitValue,
                     ParameterFormatter.TranscodeFormat.Localized);

            var max2 = parameter.HigherLimitLabel != null
                ? parameter.HigherLimitLabel + " (" + max + ")"
                : max;

            var defaultValue = !settings.VariableOnly ? ParameterFormatter.Value(culture, parameter,
                    parameter.AbstractDefaultValue,
                    ParameterFormatter.TranscodeFormat.Localized) : null;

            var lastRead = ParameterFormatter.Value(culture, parameter, parameter.AbstractLastReadValue,
                settings.PureTranscodeValues
                    ? ParameterFormatter.TranscodeFormat.None
                    : ParameterFormatter.TranscodeFormat.Localized);

            var groups = !settings.VariableOnly ? parameter.Groups : null;

            var dto = new DeviceParameterAbstractInstanceDto()
            {
                Index = parameter.Index,
                IsReadable = parameter.IsReadable,
                IsWritable = parameter.IsWritable,
                CanBeModified = parameter.CanBeModified,
                Id = id,
                Description = description,
                Label = label,
                Unit = unit,
                Min = min2,
                Max = max2,
                DefaultValue = defaultValue,
                LastRead = lastRead,
                LastWriteResult = (int)parameter.LastWriteResult,
                IsDeviceAddressPart = parameter.IsDeviceAddressPart,
                Groups = groups,
            };

            if (!settings.VariableOnly)
            {
                if (parameter?.Transcoding != null)
                {
                    dto.Transcoding = new List<Shared.Dto.IdNameDto<string, string>>();

                    // Each transcoding key becomes one entry whose Name is the key formatted like
                    // a parameter value.
                    foreach (var row in parameter.Transcoding)
                    {
                        var value = ParameterFormatter.Value(culture, parameter, row.Key,
                            ParameterFormatter.TranscodeFormat.Localized);

                        var transcodingDto = new Shared.Dto.IdNameDto<string, string>();
                        // Boolean keys become 1 or 0 rather than True or False, and any other key
                        // uses its own ToString.
                        transcodingDto.Id = row.Key is bool ? ((bool)row.Key ? "1" : "0") : row.Key.ToString();
                        transcodingDto.Name = value;

                        dto.Transcoding.Add(transcodingDto);
                    }
                }
            }

            if (parameter is AlgorithmParameter aParam)
            {
                // Algorithm limits are written raw with ToString: a negative value becomes *, a
                // missing one becomes an empty string, so -1 gives * and 5 gives 5.
                var min3 = aParam.LowerLimitValue.HasValue
                    ? (decimal)aParam.LowerLimitValue >= decimal.Zero ? aParam.LowerLimitValue.ToString() : "*"
                    : "";

                var max3 = aParam.HigherLimitValue.HasValue
                    ? (decimal)aParam.HigherLimitValue >= decimal.Zero ? aParam.HigherLimitValue.ToString() : "*"
                    : "";

                // The cast to object makes LastReadValueHasValue a plain null test, whatever
                // equality operators the value's type defines.
                var algoDto = new DeviceAlgorithmParameterDto()
                {
                    FilterType = (int)aParam.FilterType,
                    XmlLastRead = aParam.XmlLastRead,
                    XmlDefault = !settings.VariableOnly ? aParam.XmlDefault : null,
                    LastReadValueHasValue = (object)aParam.LastReadValue != null,
                    Min = min3,
                    Max = max3,
                };

                dto.Algorithm = algoDto;
            }

            return dto;
        }
    }
}
