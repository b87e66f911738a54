using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// The user groups with their users, and whether users sign in automatically.
    /// </summary>
    public class UsersResponseDto
    {
        public List<UserGroupDto> Groups { get; set; }
        public bool GenericSettingsEnableUserAutoLogin { get; set; }
    }

    /// <summary>
    /// The editable groups with the whole permission catalogue.
    /// </summary>
    public class UsersGroupsResponseDto
    {
        public List<UserGroupDto> Groups { get; set; }
        public List<PermissionDto> Permissions { get; set; }
    }

    public class UsersViewResponseDto
    {
        public List<UserGroupDto> Groups { get; set; }
    }
}
