/*
 * Exposes HTTP endpoints, each requiring permission 105, for listing, saving and deleting user
 * groups held by TheSupervisor.Instance.Accounts. Reads map domain groups to DTOs through a chain
 * of mappers built in the constructor, skipping virtual groups. Saves are routed by SaveGroup: an
 * unknown id creates a group, the default administrators group goes through a restricted path
 * where only the description may change, and any other group is overwritten from the DTO. Each
 * write returns an ActionResult whose messages are culture lambdas, mapped to an ActionResultDto
 * for the reply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers.Business.Permissions;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Permissions;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Constants;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Common.Web;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/groups")]
    public class GroupsController : BaseApiController
    {
        private readonly ActionResultMapper _actionResultMapper;
        private readonly PermissionMapper _permissionMapper;
        private readonly PermissionSettingMapper _permissionSettingMapper;
        private readonly UserGroupMapper _userGroupMapper;
        private readonly UserMapper _userMapper;

        /// <summary>
        /// Mappers are built in dependency order: the permission mapper feeds the setting mapper,
        /// and the user and setting mappers feed the group mapper, so reordering these lines would
        /// hand still-null fields to the constructors.
        /// </summary>
        public GroupsController()
        {
            _userMapper = new UserMapper();
            _permissionMapper = new PermissionMapper();
            _permissionSettingMapper = new PermissionSettingMapper(_permissionMapper);
            _userGroupMapper = new UserGroupMapper(_userMapper, _permissionSettingMapper);
            _actionResultMapper = new ActionResultMapper();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failing one decides the result: an unknown id
        /// is an error, the default administrators group is an error, a group with any users is a
        /// warning, and a removal refused by Accounts is a warning too. Only an empty, ordinary
        /// group that Accounts removes reaches success.
        /// </summary>
        public static ActionResult DeleteGroup(UserGroupDto groupDto)
        {
            var group = TheSupervisor.Instance.Accounts.GetGroup(groupDto.Id);

            if (group == null)
            {
                return ActionResult.Error(DictionaryConstants.UnexistentIdentificationKey);
            }

            if (group.IsDefaultAdministratorsGroup)
            {
                return ActionResult.Error(DictionaryConstants.CannotAlterAdministratorsGroup);
            }

            if (group.Users.Count > 0)
            {
                // The message is a lambda over the culture c, so the group name is formatted into
                // the text for whichever culture the lambda is called with.
                return ActionResult.Warning(c => string.Format(DictionaryConstants.UserGroupIsNotEmpty[c], group.Name));
            }

            if (!TheSupervisor.Instance.Accounts.Remove(group))
            {
                return ActionResult.Warning(c => string.Format(DictionaryConstants.UserGroupCantBeRemoved[c], group.Name));
            }

            return ActionResult.Success();
        }

        [HttpPost, Route("delete")]
        [UserPermission(105)]
        public IHttpActionResult GroupDelete(DtoReq<UserGroupDto> groupReq)
        {
            // DeleteGroup is static and does the work; this endpoint only unwraps the request and
            // wraps the mapped ActionResult.
            var result = DeleteGroup(groupReq.Data);

            var actionResultDto = _actionResultMapper.Map(result, MapperSettings);
            return Ok(new Dto<ActionResultDto>
            {
                Result = actionResultDto
            });
        }

        [HttpGet, Route("all")]
        [UserPermission(105)]
        public IHttpActionResult Groups()
        {
            // Asks the group mapper to include each group's users and permission settings; View
            // adds the same settings with permission settings turned off.
            MapperSettings.Add(new UserGroupMapperSettings
            {
                MapUsers = true,
                MapPermissionSettings = true,
            });

            // Virtual groups are left out of the list.
            var usersListDto = TheSupervisor.Instance.Accounts.Groups
                .Where(g => !g.IsVirtual)
                .Select(g => _userGroupMapper.Map(g, MapperSettings))
                .ToList();

            // The full permission catalogue is sent alongside the groups, independent of which
            // permissions any group holds.
            var permissions = UserPermissions.Instance.Permissions.ConvertAll(x => _permissionMapper.Map(x, MapperSettings));

            var users = new UsersGroupsResponseDto
            {
                Groups = usersListDto,
                Permissions = permissions,
            };

            return Ok(new Dto<UsersGroupsResponseDto>(users));
        }

        [HttpPost, Route("save")]
        [UserPermission(105)]
        public IHttpActionResult GroupSave(DtoReq<UserGroupDto> groupReq)
        {
            // The request culture is passed as a string so the administrators-group path can
            // translate the names of protected fields.
            var result = SaveGroup(groupReq.Data, Culture.ToString());
            var actionResultDto = _actionResultMapper.Map(result, MapperSettings);
            return Ok(new Dto<ActionResultDto>
            {
                Result = actionResultDto
            });
        }

        [HttpGet, Route("view")]
        [UserPermission(105)]
        public IHttpActionResult View()
        {
            // Same listing as Groups but without permission settings and without the permission
            // catalogue.
            MapperSettings.Add(new UserGroupMapperSettings
            {
                MapUsers = true,
                MapPermissionSettings = false,
            });
            var usersListDto = TheSupervisor.Instance.Accounts.Groups
                .Where(g => !g.IsVirtual)
                .Select(g => _userGroupMapper.Map(g, MapperSettings))
                .ToList();

            var response = new UsersViewResponseDto
            {
                Groups = usersListDto,
            };
            return Ok(new Dto<UsersViewResponseDto>(response));
        }

        /// <summary>
        /// Creating a group never yields an administrators group: a DTO flagged IsAdministrator is
        /// refused before anything is built.
        /// </summary>
        private static ActionResult AddGroup(UserGroupDto groupDto)
        {
            if (groupDto.IsAdministrator)
            {
                return ActionResult.Error(DictionaryConstants.OnlyOneDefaultAdministratorsGroupAllowed);
            }

            // Transform already copies these fields; the lines below still reset the persistence
            // id to unassigned and force IsDefaultAdministratorsGroup to false before the group is
            // introduced.
            var group = Transform(groupDto);
            group.PersistenceState.SetId(Integer1BasedPersistenceState.UnassignedPersistenceId);
            group.Description = groupDto.Description;
            group.IsDefaultAdministratorsGroup = false;
            group.IsEnabled = groupDto.IsActive;
            group.Name = groupDto.Name;
            // Each permission setting is also applied on the group itself, in addition to what
            // Transform recorded in PermissionSettingCollection.
            foreach (var permissionSettingDto in groupDto.PermissionsSettings)
            {
                group.SetPermission(UserPermissions.Instance.GetPermission(permissionSettingDto.Permission.Id), permissionSettingDto.Settings);
            }

            TheSupervisor.Instance.Accounts.Introduce(group);

            // The id assigned during Introduce is written back onto the DTO.
            groupDto.Id = group.PersistenceState.Id;

            return new ActionResult(true);
        }

        /// <summary>
        /// Only the description of the default administrators group can change; enabled state, name
        /// and permissions are protected, and an attempt to change them is reported, not applied.
        /// Example: a request that disables the group and edits the description gives updatedFields
        /// [Description] and protectedFields [Enabled], assigns the description and returns a
        /// warning naming both lists. A request that only renames it returns an error and assigns
        /// nothing.
        /// </summary>
        private static ActionResult SaveAdministratorsGroup(UserGroupDto groupDto, UserGroup group, string cultureCode)
        {
            var protectedFields = new List<string>();
            var updatedFields = new List<string>();

            if (!groupDto.IsActive)
            {
                protectedFields.Add(DictionaryConstants.ENABLED.Translate(cultureCode));
                // The DTO itself is reset to the protected values; the group object is not touched
                // for these fields.
                groupDto.IsActive = true;
            }

            if (groupDto.Name != group.Name)
            {
                protectedFields.Add(DictionaryConstants.NAME.Translate(cultureCode));
                groupDto.Name = group.Name;
            }

            if (groupDto.Description != group.Description)
            {
                updatedFields.Add(DictionaryConstants.DESCRIPTION[cultureCode]);
            }

            var permissionsUpdated = false;

            // Each requested setting is turned into a PermissionSetting against this group and its
            // level compared with the group's current level; a single difference marks permissions
            // as changed.
            foreach (var permissionSettingDto in groupDto.PermissionsSettings)
            {
                var permissionSetting = Transform(permissionSettingDto, group);
                permissionsUpdated |= permissionSetting.Level != group.GetPermissionLevel(permissionSetting.Permission);
            }

            if (permissionsUpdated)
            {
                protectedFields.Add(DictionaryConstants.PERMISSIONS[cultureCode]);
            }

            // With no updatable field changed, the result is an error if a protected field was
            // attempted, otherwise a success carrying a fixed translation entry.
            if (updatedFields.Count == 0)
            {
                if (protectedFields.Count > 0)
                {
                    return ActionResult.Error(
                        c => string.Format(DictionaryConstants.FollowingFieldsCannotBeAlteredForTheAdministratorsGroup[c], protectedFields.Listing())
                    );
                }
                return ActionResult.Success(new TranslationEntry(10, 11005, (string)null));
            }

            // The description is the only field copied onto the group.
            group.Description = groupDto.Description;

            if (protectedFields.Count > 0)
            {
                return ActionResult.Warning(
                    c => string.Format(DictionaryConstants.FollowingFieldsHaveBeenUpdatedCorrectlyTheseOnesCannotBeAlteredForTheAdministratorsGroup[c],
                        string.Join(", ", updatedFields.ToArray()), string.Join(", ", protectedFields.ToArray()))
                );
            }

            return ActionResult.Success();
        }

        /// <summary>
        /// The reserved-name check runs before the lookup result is used, so neither a new nor an
        /// existing group can take a virtual group's name.
        /// </summary>
        private static ActionResult SaveGroup(UserGroupDto groupDto, string cultureCode)
        {
            var group = TheSupervisor.Instance.Accounts.GetGroup(groupDto.Id);

            if (ReservedUserNames.IsVirtualGroup(groupDto.Name.Trim()))
            {
                return ActionResult.Error(
                    c => string.Format(DictionaryConstants.NameXIsReservedAndCannotBeUsed[c], groupDto.Name.Trim())
                );
            }

            // An id that matches no group means the DTO describes a new group.
            if (group == null)
            {
                return AddGroup(groupDto);
            }

            if (group.IsDefaultAdministratorsGroup)
            {
                return SaveAdministratorsGroup(groupDto, group, cultureCode);
            }

            // An ordinary group cannot be promoted to the administrators group.
            if (groupDto.IsAdministrator)
            {
                return ActionResult.Error(DictionaryConstants.OnlyOneDefaultAdministratorsGroupAllowed);
            }

            group.Description = groupDto.Description;
            group.IsEnabled = groupDto.IsActive;
            group.Name = groupDto.Name;
            foreach (var permissionSettingDto in groupDto.PermissionsSettings)
            {
                var permissionSetting = Transform(permissionSettingDto, group);
                group.SetPermission(permissionSetting.Permission, permissionSettingDto.Settings);
            }

            // Introduce is called for an existing group as well, after its fields are changed.
            TheSupervisor.Instance.Accounts.Introduce(group);

            return new ActionResult(true);
        }

        /// <summary>
        /// Builds a new, unregistered UserGroup from the DTO; permission ids that UserPermissions
        /// does not know are skipped, and known ones are recorded in the shared
        /// PermissionSettingCollection for this group.
        /// </summary>
        private static UserGroup Transform(UserGroupDto groupDto)
        {
            var group = new UserGroup(groupDto.Name)
            {
                Description = groupDto.Description,
                IsDefaultAdministratorsGroup = groupDto.IsAdministrator,
                IsEnabled = groupDto.IsActive,
                Name = groupDto.Name,
            };

            foreach (var permissionSettingDto in groupDto.PermissionsSettings)
            {
                var permission = UserPermissions.Instance.GetPermission(permissionSettingDto.Permission.Id);
                if (permission != null)
                {
                    PermissionSettingCollection.Instance.Set(permission, group, permissionSettingDto.Settings);
                }
            }

            return group;
        }

        /// <summary>
        /// Wraps a DTO setting as a PermissionSetting tied to the given provider, which the callers
        /// pass as the group being saved.
        /// </summary>
        private static PermissionSetting Transform(PermissionSettingDto dto, IPermissionSettingProvider permissionSettingProvider)
        {
            return new PermissionSetting(dto.Permission.Id, permissionSettingProvider, dto.Settings);
        }
    }
}
