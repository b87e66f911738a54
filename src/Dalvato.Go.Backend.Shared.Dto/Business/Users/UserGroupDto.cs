using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Permissions;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Users
{
	/// <summary>
	/// A user group with its members, its permission settings, and active and administrator flags.
	/// </summary>
	public class UserGroupDto
	{
		public int Id { get; set; }
		public bool IsActive { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public List<UserDto> Users { get; set; }
		public List<PermissionSettingDto> PermissionsSettings { get; set; }
		public bool IsAdministrator { get; set; }
	}
}
