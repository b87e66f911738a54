/*
 * Serves the user-administration endpoints under api/legacy-users: listing groups with their
 * users, saving or deleting a user, and judging a candidate password. Save and delete go through
 * SaveUser and DeleteUser, which change accounts in the supervisor's store and return an action
 * result that the endpoints map to a DTO. ValidatePassword's messages drive both the save check
 * and the validation endpoint.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.Business.Permissions;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Common.Web;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.Collections;
using Dalvato.Go.Trace;
using Newtonsoft.Json;
using Actionresult = Dalvato.Go.BusinessObjects.ActionResult;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Dictionary;
using IHttpActionResult = System.Web.Http.IHttpActionResult;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/legacy-users")]
    public class UsersLegacyController : BaseApiController
    {
        private readonly ActionResultMapper actionResultMapper;
        private readonly PermissionMapper permissionMapper;
        private readonly PermissionSettingMapper permissionSettingMapper;
        private readonly UserGroupMapper userGroupMapper;
        private readonly UserMapper userMapper;

        /// <summary>
        /// Mappers are built bottom-up because the group mapper takes the user and
        /// permission-setting mappers, and the latter wraps the permission mapper; reordering would
        /// pass null dependencies.
        /// </summary>
        public UsersLegacyController()
        {
            userMapper = new UserMapper();
            permissionMapper = new PermissionMapper();
            permissionSettingMapper = new PermissionSettingMapper(permissionMapper);
            userGroupMapper = new UserGroupMapper(userMapper, permissionSettingMapper);
            actionResultMapper = new ActionResultMapper();
        }

        [HttpGet]
        [Route("all")]
        [UserPermission(105)]
        public IHttpActionResult Users()
        {
            // Each mapped group then carries its users but not its permission settings.
            MapperSettings.Add(new UserGroupMapperSettings
            {
                MapUsers = true,
                MapPermissionSettings = false
            });

            // Ordinary groups are always listed; a virtual group appears only when it holds at
            // least one non-virtual user, so an empty or all-virtual group is dropped.
            var groups = TheSupervisor.Instance.Accounts.Groups
                .Where(g => !g.IsVirtual || g.Users.Any(u => !u.IsVirtual))
                .Select(x => userGroupMapper.Map(x, MapperSettings))
                .ToList();

            var payload = new UsersResponseDto
            {
                Groups = groups,
                GenericSettingsEnableUserAutoLogin = GenericSettings.EnableUserAutoLogin
            };

            return Ok(new Dto<UsersResponseDto>(payload));
        }

        [HttpPost]
        [Route("save")]
        [UserPermission(105)]
        public IHttpActionResult UserSave(DtoReq<UserDto> userReq)
        {
            var actionResult = SaveUser(userReq.Data, Culture.ToString());
            var actionResultDto = actionResultMapper.Map(actionResult, MapperSettings);

            return Ok(new Dto<ActionResultDto>
            {
                Result = actionResultDto
            });
        }

        [HttpPost]
        [Route("delete")]
        [UserPermission(105)]
        public IHttpActionResult UserDelete(DtoReq<UserDto> userDtoReq)
        {
            var actionResult = DeleteUser(userDtoReq.Data);
            var actionResultDto = actionResultMapper.Map(actionResult, MapperSettings);

            return Ok(new Dto<ActionResultDto>
            {
                Result = actionResultDto
            });
        }
        
        [HttpPost]
        [Route("actions/invocation/password-validation")]
        public HttpResponseMessage Process_RecipientsValidationInvocation(DtoReq<PasswordValidationInvocationDto> reqDto)
        {
            var password = reqDto.Data.Password;
            var validations = ValidatePassword(password)
                .Select(x => new PasswordValidationResponseDto.ValidationDto {Message = x})
                .ToList();

            // Null, empty or the literal sentinel skips judgement and only sets
            // ValidationNotNeeded, although ValidatePassword would report messages for all three.
            var isBypass = string.IsNullOrEmpty(password) || password == "LeAvEuNcHaNgEd";
            var responseContent = new PasswordValidationResponseDto();
            
            if (isBypass)
            {
                responseContent.ValidationNotNeeded = true;
            }
            else
            {
                switch (validations.Count)
                {
                    case 0:
                        responseContent.IsValid = true;
                        break;
                    // A single message is also returned as Error, and validity depends on whether
                    // that one entry is flagged as a warning.
                    case 1:
                        responseContent.IsValid = validations[0].IsWarning;
                        responseContent.Error = validations[0].Message;
                        responseContent.Validations = validations;
                        break;
                    // Example: "abc" yields four messages (short, no uppercase, no digit, no
                    // symbol), so it counts as valid only if every entry is a warning.
                    default:
                        responseContent.IsValid = validations.All(x => x.IsWarning);
                        responseContent.Validations = validations;
                        break;
                }
            }
            
            return SimpleRixResponse(JsonConvert.SerializeObject(responseContent));
        }

        /// <summary>
        /// Returns one translated message per broken rule, in a fixed order; an empty list means
        /// the password passes. Rules are independent, so null (treated as empty) breaks five of
        /// them.
        /// </summary>
        public List<string> ValidatePassword(string password)
        {
            var warningList = new List<string>();

            if (password == null)
            {
                password = string.Empty;
            }

            if (password == "LeAvEuNcHaNgEd")
            {
                warningList.Add(Translate(DictionaryConstants.PasswordIsInvalid));
            }

            if (password.Length < 8)
            {
                warningList.Add(Translate(DictionaryConstants.PasswordMustNotBeShort));
            }

            if (!password.Any(char.IsLower))
            {
                warningList.Add(Translate(DictionaryConstants.PasswordMustContainLowercaseLetter));
            }

            if (!password.Any(char.IsUpper))
            {
                warningList.Add(Translate(DictionaryConstants.PasswordMustContainUppercaseLetter));
            }

            if (!password.Any(char.IsDigit))
            {
                warningList.Add(Translate(DictionaryConstants.PasswordMustContainDigit));
            }

            // Only characters from this fixed set, space included, count as symbols; the same set
            // is appended after a line break so the user sees what is accepted.
            if (password.IndexOfAny("\\|¬¦`!\"£$%^&*()_+-=[]{};:'@#~<>,./ ?".ToCharArray()) < 0)
            {
                warningList.Add(Translate(DictionaryConstants.PasswordMustContainSymbol) + "\r\n\\|¬¦`!\"£$%^&*()_+-=[]{};:'@#~<>,./ ?");
            }

            return warningList;
        }

        /// <summary>
        /// Validates and stores a posted user, creating it when its Id is unknown. Password rules
        /// apply to every new user but to existing ones only when IsPasswordChanged is set; both
        /// checks run before any branch, so they also guard the administrator path.
        /// </summary>
        public Actionresult SaveUser(UserDto userDto, string cultureCode)
        {
            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId);
            var user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);

            if (user == null || userDto.IsPasswordChanged)
            {
                var list = ValidatePassword(userDto.Password);
                
                if (list.Count > 0)
                {
                    // Only a generic error is returned; the individual rule messages are not
                    // passed back.
                    return Actionresult.Error(DictionaryConstants.WrongPassword);
                }
            }

            // Name is trimmed before the reserved-name lookup, and a null Name throws here.
            if (ReservedUserNames.IsVirtualUser(userDto.Name.Trim()))
            {
                return Actionresult.Error(
                    (CultureInfo c) => string.Format(DictionaryConstants.NameXIsReservedAndCannotBeUsed[c], userDto.Name.Trim()));
            }

            if (user == null)
            {
                return AddUser(userDto);
            }

            // Routed before the administrator-flag and group checks below, so the default
            // administrator's own save is not refused by them.
            if (user.IsDefaultAdministrator)
            {
                return SaveAdministratorUser(userDto, user, cultureCode);
            }

            if (userDto.IsAdministrator)
            {
                return Actionresult.Error(DictionaryConstants.OnlyOneDefaultAdministratorUserAllowed);
            }

            if (group == null)
            {
                return Actionresult.Error(DictionaryConstants.MandatoryDataIsMissing);
            }

            // Copied straight from the DTO; unlike the administrator path, enabled flag and name
            // can change here.
            user.Description = userDto.Description;
            user.IsEnabled = userDto.IsEnabled;
            user.Name = userDto.Name;
            user.DefaultPage = userDto.DefaultPage;
            user.PasswordExpirationDate = userDto.PasswordExpirationDate;

            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password, userDto.Password);
            }

            // Group is only reassigned when it differs; an unknown target group was rejected
            // above.
            if (user.Group != group)
            {
                group.AddUser(user);
            }

            Accounts.Persist(user);

            return Actionresult.Success();
        }

        /// <summary>
        /// Applies only the editable fields of the default administrator. Protected fields
        /// (enabled, group, name) are collected as messages and never written; password,
        /// description, default page and expiration are collected and applied. Example: disabling
        /// the administrator while editing the description saves the description and returns a
        /// warning listing Description as updated and Enabled as protected.
        /// </summary>
        private static Actionresult SaveAdministratorUser(UserDto userDto, User user, string cultureCode)
        {
            var protectedFields = new List<string>();
            var updatedFields = new List<string>();

            if (!userDto.IsEnabled)
            {
                protectedFields.Add(DictionaryConstants.ENABLED.Translate(cultureCode));
                // These assignments only change the incoming DTO; this method never writes the
                // entity's enabled flag or name.
                userDto.IsEnabled = true;
            }

            if (userDto.UserGroupId != TheSupervisor.Instance.Accounts.Administrators.PersistenceState.Id)
            {
                protectedFields.Add(DictionaryConstants.GROUP[cultureCode]);
            }

            if (userDto.Name != user.Name)
            {
                protectedFields.Add(DictionaryFacade.WithModuleAndKey(cultureCode, 1, 1));
                userDto.Name = user.Name;
            }

            if (userDto.IsPasswordChanged)
            {
                updatedFields.Add(DictionaryConstants.PASSWORD[cultureCode]);
            }

            if (userDto.Description != user.Description)
            {
                updatedFields.Add(DictionaryFacade.WithEntry(cultureCode, DictionaryConstants.DESCRIPTION));
            }

            if (userDto.DefaultPage != user.DefaultPage)
            {
                updatedFields.Add(DictionaryFacade.WithModuleAndKey(cultureCode, 0, 201));
            }

            if (userDto.PasswordExpirationDate != user.PasswordExpirationDate)
            {
                updatedFields.Add(DictionaryConstants.PasswordExpirationX[cultureCode]);
            }

            // With no editable change nothing is persisted: an error lists touched protected
            // fields, otherwise a success carries a fixed translation entry.
            if (updatedFields.Count == 0)
            {
                return protectedFields.Count != 0
                    ? Actionresult.Error(
                        (CultureInfo c) => string.Format(
                            DictionaryConstants.FollowingFieldsCannotBeAlteredForTheAdministratorUser[c],
                            StringHelper.Listing(protectedFields)))
                    : Actionresult.Success(new TranslationEntry(10, 11005, null));
            }

            user.Description = userDto.Description;
            user.DefaultPage = userDto.DefaultPage;
            user.PasswordExpirationDate = userDto.PasswordExpirationDate;

            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password, userDto.Password);
            }

            if (updatedFields.Count > 0)
            {
                Accounts.Persist(user);
            }

            // Success when only editable fields changed; otherwise a warning naming both the
            // updated and the refused fields.
            return protectedFields.Count == 0
                ? Actionresult.Success()
                : Actionresult.Warning(
                    (CultureInfo c) => string.Format(
                        DictionaryConstants.FollowingFieldsHaveBeenUpdatedCorrectlyTheseOnesCannotBeAlteredForTheAdministratorUser[c],
                        StringHelper.Listing(updatedFields), StringHelper.Listing(protectedFields)));
        }

        /// <summary>
        /// Refuses the administrator flag and requires an existing group before the user is built,
        /// added and persisted.
        /// </summary>
        private static Actionresult AddUser(UserDto userDto)
        {
            if (userDto.IsAdministrator)
            {
                return Actionresult.Error(DictionaryConstants.OnlyOneDefaultAdministratorUserAllowed);
            }

            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId);

            if (group == null)
            {
                return Actionresult.Error(DictionaryConstants.MandatoryDataIsMissing);
            }

            var user = Transform(userDto);
            group.AddUser(user);
            Accounts.Persist(user);

            userDto.Id = user.PersistenceState.Id;
            return Actionresult.Success();
        }

        /// <summary>
        /// Deletes by Id only. Unknown ids and the default administrator are refused; when the
        /// store declines the deletion the result is a warning naming the user.
        /// </summary>
        public static Actionresult DeleteUser(UserDto userDto)
        {
            var user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);

            if (user == null)
            {
                return Actionresult.Error(DictionaryConstants.UnexistentIdentificationKey);
            }

            if (user.IsDefaultAdministrator)
            {
                return Actionresult.Error(DictionaryConstants.CannotAlterAdministratorUser);
            }

            return Accounts.Delete(user)
                ? Actionresult.Success()
                : Actionresult.Warning((CultureInfo c) => string.Format(DictionaryConstants.UserGroupCantBeRemoved[c], user.Name));
        }

        /// <summary>
        /// The password is set only when IsPasswordChanged is true, and the group lookup by
        /// UserGroupId relies on AddUser having confirmed it exists.
        /// </summary>
        private static User Transform(UserDto userDto)
        {
            var user = new User
            {
                Description = userDto.Description,
                IsDefaultAdministrator = userDto.IsAdministrator,
                IsEnabled = userDto.IsEnabled,
                Name = userDto.Name,
                DefaultPage = userDto.DefaultPage,
                PasswordExpirationDate = userDto.PasswordExpirationDate
            };

            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password, userDto.Password);
            }

            TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId).AddUser(user);

            return user;
        }
    }
}
