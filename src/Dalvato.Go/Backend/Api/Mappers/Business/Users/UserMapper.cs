/*
 * Copies a user's account fields, its group's name and id, and its password data into a flat DTO.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Business.Users;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Users
{
    public class UserMapper
    {
        public UserDto MapToDto(User x)
        {
            // Group is read for both the name and the id, so a user must have a group to be
            // mapped.
            return new UserDto
            {
                Id = x.PersistenceState.Id,
                IsEnabled = x.IsEnabled,
                IsLoggedIn = x.IsLoggedIn,
                IsAdministrator = x.IsDefaultAdministrator,
                Name = x.Name,
                LandingPageXml = x.LandingPageXml, 
                UserGroupName = x.Group.Name,
                UserGroupId = x.Group.PersistenceState.Id,
                DefaultPage = x.DefaultPage,
                Description = x.Description,
                PasswordEncryption = x.PasswordEncryption,
                PasswordExpirationDate = x.PasswordExpirationDate
            };
        }
    }
}
