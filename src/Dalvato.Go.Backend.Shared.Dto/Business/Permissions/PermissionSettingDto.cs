/*
 * Links a permission to an integer setting value, under the setting's own Id.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Users;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Permissions
{
	public class PermissionSettingDto
	{
		public int Id { get; set; }
		public PermissionDto Permission { get; set; }
		public int Settings { get; set; }
	}
}
