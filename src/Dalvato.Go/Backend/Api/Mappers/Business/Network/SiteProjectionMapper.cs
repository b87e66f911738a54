/*
 * Builds a SiteProjectionDto by mapping every interface, device and resource of a SiteProjection
 * with the matching compact mapper. The same settings list goes to each mapper, so per-type
 * settings in it reach all three. The three mappers come through the constructor and are used
 * without null checks, so all of them must be supplied.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Network
{
    public class SiteProjectionMapper : BaseMapper<SiteProjection, SiteProjectionDto, SiteProjectionMapperSettings>
    {
        public CompactDeviceMapper CompactDeviceMapper { get; }

        CompactResourceMapper CompactResourceMapper { get; }

        CompactInterfaceMapper CompactInterfaceMapper { get; }

        protected override SiteProjectionDto OnMap(SiteProjection sp, SiteProjectionDto initialDto, SiteProjectionMapperSettings settings, List<MapperSettings> settingsList)
        {
            // The three collections are mapped independently, so a device can also be mapped a
            // second time inside an interface when the interface settings turn on MapDevices.
            var compactInterfaces = sp.Interfaces.Select(x => CompactInterfaceMapper.Map(x, settingsList)).ToList();
            var compactDevices = sp.Devices.Select(x => CompactDeviceMapper.Map(x, settingsList)).ToList();
            var compactResources = sp.Resources.Select(x => CompactResourceMapper.Map(x, settingsList)).ToList();


            // initialDto is ignored and the result is always a new DTO.
            return new SiteProjectionDto()
            {
                Interfaces = compactInterfaces,
                Devices = compactDevices,
                Resources = compactResources
            };
        }

        public SiteProjectionMapper(CompactInterfaceMapper compactInterfaceMapper, CompactDeviceMapper compactDeviceMapper, CompactResourceMapper compactResourceMapper)
        {
            CompactInterfaceMapper = compactInterfaceMapper;
            CompactDeviceMapper = compactDeviceMapper;
            CompactResourceMapper = compactResourceMapper;
        }
    }

    public class SiteProjectionMapperSettings : MapperSettings
    {
    }
}
