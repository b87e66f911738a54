/*
 * Builds a SessionCoreDto from a SessionCore by copying its flags, login time and id, and by
 * turning its state into an integer. When a user mapper was supplied and the session's linked user
 * is a User, it also attaches that user's DTO, with a permission table recomputed from the user's
 * group.
 */
using Dalvato.Go.Backend.Api.Controllers;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Backend.Api.Mappers.Common.Users
{

    public class SessionCoreMapper
    {
        private UserMapper _userCoreMapper;
        /// <summary>
        /// The mapper may be null; MapToDto then leaves LinkedUser unset.
        /// </summary>
        public SessionCoreMapper(UserMapper userCoreMapper)
        {
            _userCoreMapper = userCoreMapper;
        }

        public SessionCoreDto MapToDto(SessionCore x)
        {
            SessionCoreDto dto = new SessionCoreDto()
            {
                IsAutheticated = x.IsAutheticated,
                IsClosed = x.IsClosed,
                IsExpired = x.IsExpired,
                LoginTimestamp = x.LoginTimestamp,
                SessionId = x.SessionId
            };

            // Any exception thrown while reading or converting State yields the InvalidState code
            // instead of failing the whole mapping.
            try
            {
                dto.SessionState = (int)x.State;
            }
            catch
            {
                dto.SessionState = (int)SessionState.InvalidState;
            }

            // la mappatura dell'utente avviene solo se il mapper non è null. Alcuni metodi non la prevedono
            if (_userCoreMapper != null)
            {
                if (x.LinkedUser is User linkedUser)
                {
                    dto.LinkedUser = _userCoreMapper.MapToDto(linkedUser);

                    // Whatever permissions the user mapper produced are discarded, and the table
                    // is rebuilt with one entry for each key in UserPermissionsMap.
                    dto.LinkedUser.Permissions.Clear();
                    foreach (int key in BaseApiController.UserPermissionsMap.Keys)
                    {
                        // A key is looked up among user permissions first, then license
                        // permissions. A key found in neither is added as false, and a found one
                        // is true only when the group's evaluated level equals the permission's
                        // best level.
                        Permission permission = UserPermissions.Instance.GetPermission(key) ?? LicensePermissions.Instance.GetPermission(key);
                        bool hasPermission = permission != null && permission.EvaluateOn(linkedUser.Group).Equals(permission.BestLevel);
                        dto.LinkedUser.Permissions.Add(key, hasPermission);
                    }

                }
            }

            return dto;
        }

    }
}
