/*
 * Maps a PermissionSetting to a PermissionSettingDto holding its persisted id and level, and nests
 * the linked permission through an injected PermissionMapper that gets the same settings list.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.Business.Permissions;
using Dalvato.Go.Business.Permissions;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Permissions
{
    public class PermissionSettingMapper :
        BaseMapper<PermissionSetting, PermissionSettingDto, PermissionSettingMapperSettings>
    {
        private PermissionMapper _permissionMapper;
        public PermissionSettingMapper(PermissionMapper permissionMapper)
        {
            _permissionMapper = permissionMapper;
        }

        protected override PermissionSettingDto OnMap(PermissionSetting input,
            PermissionSettingDto initialDto, PermissionSettingMapperSettings settings, List<MapperSettings> settingsList)
        {
            // The id is read from the setting's PersistenceState, and the Settings field takes the
            // Level value.
            var output = new PermissionSettingDto()
            {
                Id = input.PersistenceState.Id,
                Settings = input.Level,
            };
            // Permission stays null both when no PermissionMapper was injected and when the
            // setting has no permission, so the two cases look the same in the DTO.
            if (_permissionMapper != null && input.Permission != null)
            {
                output.Permission = _permissionMapper.Map(input.Permission, settingsList);
            }

            return output;
        }
    }

    public class PermissionSettingMapperSettings : MapperSettings
    {
    }
}
