/*
 * Turns an IGeneralDevice into a CompactDeviceDto through the BaseMapper OnMap hook.
 * DeviceFormatter builds the display name, and three injected mappers handle the device id, the
 * coordinates and the resources. Any of these mappers may be null: a null id or coordinates mapper
 * sets that DTO field to null, and a null resource mapper skips resources.
 * CompactDeviceMapperSettings chooses the naming rule and whether resources are mapped.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Network
{
    public class CompactDeviceMapper : BaseMapper<IGeneralDevice, CompactDeviceDto, CompactDeviceMapperSettings>
    {
        private Mappers.BusinessObjects.Ids.DeviceIdMapper deviceIdMapper;
        private Mappers.BusinessObjects.Ids.DeviceCoordinatesMapper deviceCoordinatesMapper;
        private CompactResourceMapper compactResourceMapper;

        public CompactDeviceMapper(Mappers.BusinessObjects.Ids.DeviceIdMapper deviceIdMapper, Mappers.BusinessObjects.Ids.DeviceCoordinatesMapper deviceCoordinatesMapper, CompactResourceMapper compactResourceMapper)
        {
            this.deviceIdMapper = deviceIdMapper;
            this.deviceCoordinatesMapper = deviceCoordinatesMapper;
            this.compactResourceMapper = compactResourceMapper;
        }

        protected override CompactDeviceDto OnMap(IGeneralDevice x, CompactDeviceDto dto, CompactDeviceMapperSettings settings, List<MapperSettings> settingsList)
        {
            // Resources are mapped only when a resource mapper was injected and the settings ask
            // for them; otherwise dto.Resources keeps the value the incoming dto already carries.
            if (compactResourceMapper != null && settings.MapResources)
            {
                // The resources are mapped with the same settings list, so a resource mapper
                // setting in it applies to them too.
                dto.Resources = x.Resources.Select(y => compactResourceMapper.Map(y, settingsList)).ToList();
            }


            // The name follows the configured NamingPriority, which defaults to
            // LongAliasThenLongName, and the coordinates flag is passed straight to
            // DeviceFormatter.
            dto.Name = DeviceFormatter.Name(x, settings.Name_NamingPriority, settings.Name_addCordinatesIfNeeded);
            dto.ModelName = x.ModelName;
            dto.UserDefinedLongName = x.LongAlias;
            // When deviceIdMapper is null, the null-conditional call skips the whole call,
            // including the read of x.Coordinates, and DeviceId becomes null.
            dto.DeviceId = deviceIdMapper?.MapToDto(x.Coordinates.DeviceId);
            dto.IsNoLink = x.IsNoLink;
            dto.AreOperationUnsafe = x.AreOperationsUnsafe;
            dto.Coordinates = deviceCoordinatesMapper?.MapToDto(x.Coordinates);

            return dto;
        }
    }

    public class CompactDeviceMapperSettings : MapperSettings
    {
        public NamingPriority Name_NamingPriority { get; set; } = NamingPriority.LongAliasThenLongName;

        public bool Name_addCordinatesIfNeeded { get; set; } = true;

        /// <summary>
        /// False by default, so resources are left out unless a caller turns this on.
        /// </summary>
        public bool MapResources { get; set; }
    }
}
