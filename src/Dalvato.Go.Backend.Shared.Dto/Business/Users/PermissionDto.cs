/*
 * A permission, identified by an integer Id and given a readable description.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Users
{
	public class PermissionDto
	{
		public int Id { get; set; }
		public string Description { get; set; }
	}
}
