/*
 * Turns one resource into a compact data object holding its index, two name variants, its
 * coordinates, numeric type and category codes, and its color. Both names use one culture taken
 * from the settings and settings list. The formatted current value is added only when the settings
 * hold presentation options. CompactDeviceMapper calls this mapper once per resource, passing
 * along its own settings list.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Network
{
    /// <summary>
    /// Maps a resource to a compact data object with both name variants and, optionally, its
    /// formatted current value.
    /// </summary>
    public class CompactResourceMapper : BaseMapper<IGeneralResource, CompactResourceDto, CompactResourceMapperSettings>
    {
        /// <summary>
        /// When this mapper is null, the output's Coordinates stays null.
        /// </summary>
        private Mappers.BusinessObjects.Ids.ResourceCoordinatesMapper resourceCoordinatesMapper;

        public CompactResourceMapper(Mappers.BusinessObjects.Ids.ResourceCoordinatesMapper resourceCoordinatesMapper)
        {
            this.resourceCoordinatesMapper = resourceCoordinatesMapper;
        }

        protected override CompactResourceDto OnMap(IGeneralResource x, CompactResourceDto initialDto, CompactResourceMapperSettings settings,
            List<MapperSettings> settingsList)
        {
            // The culture is resolved once and shared by both name variants.
            var culture = settings.GetCulture(settingsList);

            // ResourceType and Category are sent as the integer values of their enums.
            var output = new CompactResourceDto()
            {
                Index = x.Index,

                Name_LongAliasThenLongName = ResourceFormatter.Name(culture, x, NamingPriority.LongAliasThenLongName),
                Name_ShortAlias = ResourceFormatter.Name(culture, x, NamingPriority.ShortAlias),

                Coordinates = resourceCoordinatesMapper?.MapToDto(x.Coordinates),

                ResourceType = (int)x.ResourceType,
                Category = (int)x.Category,
                UserDefinedColor = x.Color,
            };

            // ValueFormatted is filled only when presentation options are given; otherwise it
            // stays null.
            if (settings.ValuePresentationOptions != null)
            {
                output.ValueFormatted = ResourceFormatter.Value(x.CurrentValue, settings.ValuePresentationOptions);
            }

            return output;
        }
    }

    public class CompactResourceMapperSettings : LocalizedMapperSettings
    {
        /// <summary>
        /// Null by default, and then no value is formatted.
        /// </summary>
        public ValuePresentationOptions ValuePresentationOptions { get; set; }
    }
}
