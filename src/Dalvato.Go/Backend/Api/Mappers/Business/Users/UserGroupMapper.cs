/*
 * Maps a user group to its DTO, copying the group's identity, state and administrator flag. The
 * member users and the permission settings are mapped only when the settings ask for them: users
 * go through the injected UserMapper and permission settings through the injected
 * PermissionSettingMapper. Both collections otherwise stay unset, so callers that do not request
 * them receive lighter DTOs.
 */
using Dalvato.Go.Backend.Api.Mappers.Business.Permissions;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Business.Users;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Users
{
    public class UserGroupMapper : BaseMapper<UserGroup, UserGroupDto, UserGroupMapperSettings>
    {
        private readonly PermissionSettingMapper _permissionSettingMapper;
        private readonly UserMapper _userMapper;

        public UserGroupMapper(UserMapper userMapper, PermissionSettingMapper permissionSettingsMapper)
        {
            _userMapper = userMapper;
            _permissionSettingMapper = permissionSettingsMapper;
        }

        protected override UserGroupDto OnMap(UserGroup group, UserGroupDto initialDto, UserGroupMapperSettings settings,
            List<MapperSettings> settingsList)
        {
            var outputGroup = new UserGroupDto
            {
                Description = group.Description,
                Id = group.PersistenceState.Id,
                IsActive = group.IsEnabled,
                IsAdministrator = group.IsDefaultAdministratorsGroup,
                Name = group.Name
            };

            // Users are mapped only when a UserMapper was injected and MapUsers is set, and
            // virtual users are always left out.
            if (_userMapper != null && settings.MapUsers)
            {
                outputGroup.Users = group.Users.Where(u => u.IsVirtual == false).Select(_userMapper.MapToDto).ToList();
            }

            if (settings.MapPermissionSettings)
            {
                // Each permission setting is mapped with the whole settingsList passed on, not
                // just this mapper's own settings.
                outputGroup.PermissionsSettings = group.PermissionSettings.ConvertAll(x => _permissionSettingMapper.Map(x, settingsList));
            }

            return outputGroup;
        }
    }

    public class UserGroupMapperSettings : LocalizedMapperSettings
    {
        public bool MapPermissionSettings { get; set; }
        public bool MapUsers { get; set; }
    }
}
