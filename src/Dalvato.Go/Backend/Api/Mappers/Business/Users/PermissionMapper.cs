/*
 * Maps a permission to a DTO that holds its Id and a description produced by the permission's own
 * Translator for the culture resolved from the settings and settings list;
 * PermissionMapperSettings adds nothing beyond culture handling.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Business.Permissions;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Users
{
    public class PermissionMapper : BaseMapper<Permission, PermissionDto, PermissionMapperSettings>
    {
        protected override Shared.Dto.Business.Users.PermissionDto OnMap(Permission input, Shared.Dto.Business.Users.PermissionDto initialDto,
            PermissionMapperSettings settings, List<MapperSettings> settingsList)
        {
            // The culture is resolved from this mapper's settings together with the whole settings
            // list.
            var culture = settings.GetCulture(settingsList);
            
            return new Shared.Dto.Business.Users.PermissionDto
            {
                Id = input.Id,
                Description = input.Translator(culture),
            };
        }
    }

    public class PermissionMapperSettings : LocalizedMapperSettings
    {
    }
}
