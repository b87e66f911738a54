/*
 * Maps IGeneralNetwork interfaces to CompactInterfaceDto. An injected mapper handles the
 * coordinates, DeviceFormatter supplies the name and hardware type, and CompactDeviceMapper maps
 * the attached devices when MapDevices is set. For a PhysicalInterface a physical section is
 * added, holding the acquisition loop's estimated time formatted for the settings culture and the
 * loop count. The settings list given to Map is passed on unchanged to the device mapper, so one
 * list configures both levels.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using DeviceFormatter = Dalvato.Go.Presentation.Common.DeviceFormatter;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Network
{
    public class CompactInterfaceMapper : BaseMapper<IGeneralNetwork, CompactInterfaceDto, CompactInterfaceMapperSettings>
    {
        private readonly CompactDeviceMapper compactDeviceMapper;
        private readonly BusinessObjects.Ids.InterfaceCoordinatesMapper interfaceCoordinatesMapper;

        public CompactInterfaceMapper(CompactDeviceMapper compactDeviceMapper, BusinessObjects.Ids.InterfaceCoordinatesMapper interfaceCoordinatesMapper)
        {
            this.compactDeviceMapper = compactDeviceMapper;
            this.interfaceCoordinatesMapper = interfaceCoordinatesMapper;
        }
        /// <summary>
        /// Runs each network through the base Map with the same settings list and keeps the input
        /// order; an empty sequence gives an empty list.
        /// </summary>
        public List<CompactInterfaceDto> MapToDto(IEnumerable<IGeneralNetwork> networks, List<MapperSettings> settingsList = null)
        {
            return networks.Select(x => Map(x, settingsList)).ToList();
        }

        protected override CompactInterfaceDto OnMap(IGeneralNetwork entity, CompactInterfaceDto initialDto,
            CompactInterfaceMapperSettings settings, List<MapperSettings> settingsList)
        {
            // The culture comes from LocalizedMapperSettings.GetCulture over the settings list and
            // is used only to format the loop time below.
            var culture = settings.GetCulture(settingsList);

            // Devices stays null rather than becoming an empty list when no device mapper is
            // injected or MapDevices is false.
            List<CompactDeviceDto> devices = null;

            if (compactDeviceMapper != null && settings.MapDevices)
            {
                devices = entity.Devices.Select(x => compactDeviceMapper.Map(x, settingsList)).ToList();
            }

            // initialDto is not used and a new DTO is built. Unlike the device mapper,
            // interfaceCoordinatesMapper is called without a null check, so it has to be supplied.
            var output = new CompactInterfaceDto()
            {
                Id = entity.Coordinates.Id,
                Coordinates = interfaceCoordinatesMapper.MapToDto(entity.Coordinates),
                Name = DeviceFormatter.InterfaceName(entity, string.Empty),
                HardwareType = DeviceFormatter.InterfaceHardwareType(entity),
                Devices = devices,
            };

            if (entity is PhysicalInterface pi)
            {
                var loop = pi.AcquisitionLoopInfo;

                // The loop time is shown from minutes down to milliseconds, with SI units and no
                // fraction on the last element.
                var estimatedLoopTimeFormatted = Translation.TimeSpan(
                        culture,
						loop.EstimatedLoopTime,
						new TimeSpanFormat(TimeSpanElement.Minutes, TimeSpanElement.Milliseconds, true, true)
							{
								UseIsUnits = true,
								FractionalLastElement = false
							});

                // A null LoopCount is reported as 0.
                output.Physical = new PhysicalCompactInterfaceDto()
                {
                    EstimatedLoopTimeFormatted = estimatedLoopTimeFormatted,
                    LoopCount = pi.LoopCount ?? 0,
                };
            }

            return output;
        }

        public void UpdateEntity(CompactInterface entity, CompactInterfaceDto dto)
        {
        }
    }

    public class CompactInterfaceMapperSettings
        : LocalizedMapperSettings
    {
        /// <summary>
        /// False by default, which leaves Devices null.
        /// </summary>
        public bool MapDevices { get; set; }
    }
}
