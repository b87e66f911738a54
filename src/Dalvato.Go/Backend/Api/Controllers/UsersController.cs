/*
 * Exposes user account management over HTTP: listing groups with their users, saving and deleting
 * users, and checking a candidate password. Requests arrive as DTOs, are applied to the account
 * store held by TheSupervisor.Instance.Accounts, persisted through Accounts, and the resulting
 * ActionResult is mapped back to a DTO with actionResultMapper. SaveUser branches three ways: new
 * users go through AddUser and Transform, the default administrator goes through
 * SaveAdministratorUser, and any other user is updated in place. ValidatePassword is shared by the
 * password-check endpoint and by SaveUser, so both apply the same rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.Business.Users;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.Collections;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/users")]
    public class UsersController : BaseApiController
    {
        #region Mappers

        private readonly ActionResultMapper actionResultMapper;
        private readonly PermissionMapper permissionMapper;
        private readonly Mappers.Business.Permissions.PermissionSettingMapper permissionSettingMapper;
        private readonly UserGroupMapper userGroupMapper;
        private readonly UserMapper userMapper;

        #endregion

        /// <summary>
        /// Builds the mapper chain in dependency order: permissionSettingMapper needs
        /// permissionMapper, and userGroupMapper needs both userMapper and permissionSettingMapper,
        /// so they must be constructed first.
        /// </summary>
        public UsersController()
        {
            //mapper
            userMapper = new UserMapper();
            permissionMapper = new PermissionMapper();
            permissionSettingMapper = new Mappers.Business.Permissions.PermissionSettingMapper(permissionMapper);
            userGroupMapper = new UserGroupMapper(userMapper, permissionSettingMapper);
            actionResultMapper = new ActionResultMapper();
        }

        [HttpGet]
        [Route("all")]
        [BusinessFunction(BusinessFunctionConstants.USER_MANAGEMENT, false)]
        public IHttpActionResult Users()
        {
            // Registers settings that make each group map its users but skip permission settings,
            // which keeps the listing limited to groups and users.
            MapperSettings.Add(new UserGroupMapperSettings() { MapUsers = true, MapPermissionSettings = false });

            // Each account group is converted, together with its users, using the settings just
            // added.
            var groups = TheSupervisor.Instance.Accounts.Groups.ConvertAll(x => userGroupMapper.Map(x, MapperSettings));

            var response = new UsersResponseDto()
            {
                Groups = groups,
                GenericSettingsEnableUserAutoLogin = (bool)GenericSettings.EnableUserAutoLogin

            };

            return Ok(new Dto<UsersResponseDto>(response));
        }

        [HttpPost]
        [Route("save")]
        [BusinessFunction(BusinessFunctionConstants.USER_MANAGEMENT, true)]
        public IHttpActionResult UserSave(DtoReq<UserDto> userReq)
        {
            // The culture is passed as a string so messages about protected administrator fields
            // can be translated.
            var result = SaveUser(userReq.Data, Culture.ToString());
            var resultDto = actionResultMapper.Map(result, MapperSettings);

            var dtoResult = new Dto<ActionResultDto>()
            {
                Data = resultDto
            };

            return Ok(dtoResult);
        }

        [HttpPost]
        [Route("delete")]
        [BusinessFunction(BusinessFunctionConstants.USER_MANAGEMENT, true)]
        public IHttpActionResult UserDelete(DtoReq<UserDto> userDtoReq)
        {
            var result = DeleteUser(userDtoReq.Data);
            var resultDto = actionResultMapper.Map(result, MapperSettings);

            var dtoResult = new Dto<ActionResultDto>()
            {
                Data = resultDto
            };

            return Ok(dtoResult);
        }

        /// <summary>
        /// Unlike the save and delete endpoints, this one carries no BusinessFunction attribute,
        /// and its reply is raw JSON serialized with JsonConvert.
        /// </summary>
        [HttpPost]
        [Route("actions/invocation/password-validation")]
        public HttpResponseMessage Process_RecipientsValidationInvocation(DtoReq<PasswordValidationInvocationDto> reqDto)
        {
            var password = reqDto.Data.Password;

            // Each rule message becomes one validation entry; for example "abc" yields four
            // entries (too short, no uppercase, no digit, no symbol).
            var validationErrorsList = ValidatePassword(password).Select(x => new PasswordValidationResponseDto.ValidationDto()
                {
                    Message = x
                }).ToList();


            // This check comes before the error count, so an empty password or the literal
            // "LeAvEuNcHaNgEd" reports ValidationNotNeeded even though ValidatePassword would
            // return errors for both.
            var dontValidateOurCommandLineToolPasswords = string.IsNullOrEmpty(password) || password == "LeAvEuNcHaNgEd";

            var dtoResult = new PasswordValidationResponseDto();
            if (dontValidateOurCommandLineToolPasswords)
            {
                dtoResult.ValidationNotNeeded = true;
            }
            else if (validationErrorsList.Count == 0)
            {
                dtoResult.IsValid = true;
            }
            else if (validationErrorsList.Count == 1)
            {
                // With one entry, the password counts as valid only if that entry is a warning,
                // and its message is also copied into Error.
                dtoResult.IsValid = validationErrorsList[0].IsWarning;
                dtoResult.Error = validationErrorsList[0].Message;
                dtoResult.Validations = validationErrorsList;
            }
            else if (validationErrorsList.Count > 0)
            {
                dtoResult.IsValid = validationErrorsList.All(x => x.IsWarning);
                dtoResult.Validations = validationErrorsList;
            }

            return SimpleRixResponse(JsonConvert.SerializeObject(dtoResult));
        }

        /// <summary>
        /// Every check runs independently, so a password collects one message per rule it breaks; a
        /// null password is treated as empty and gets five messages. For example "Password1" is
        /// long enough and has lower, upper and digit characters, so only the symbol message is
        /// returned.
        /// </summary>
        public List<string> ValidatePassword(string password)
        {
            var validationErrorList = new List<string>();
            password = password ?? string.Empty;

            // This literal is the value the validation endpoint skips, yet here it is rejected as
            // invalid when it reaches SaveUser.
            if (password == "LeAvEuNcHaNgEd")
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordIsInvalid));
            }
            if (password.Length < 8)
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordMustNotBeShort));
            }
            if (!password.Any(char.IsLower))
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordMustContainLowercaseLetter));
            }
            if (!password.Any(char.IsUpper))
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordMustContainUppercaseLetter));
            }
            if (!password.Any(char.IsDigit))
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordMustContainDigit));
            }
            // The accepted symbols include a space; the message below appends a listing of them
            // after a line break.
            if (password.IndexOfAny("\\|¬¦`!\"£$%^&*()_+-=[]{};:'@#~<>,./? ".ToCharArray()) < 0)
            {
                validationErrorList.Add(Translate(DictionaryConstants.PasswordMustContainSymbol) + "\r\n\\|¬¦`!\"£$%^&*()_+-=[]{};:'@#~<>,./ ?");
            }

            return validationErrorList;
        }

        #region Methods

        /// <summary>
        /// Saves a User
        /// </summary>
        public ActionResult SaveUser(UserDto userDto, string cultureCode)
        {
            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId);
            var user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);

            // A new user is validated even when IsPasswordChanged is false, so creation always
            // needs a password that passes every rule; this runs before AddUser, which does no
            // checks of its own.
            if (user == null || userDto.IsPasswordChanged)
            {
                if (ValidatePassword(userDto.Password).Count > 0)
                {
                    return ActionResult.Error(msg => Translate((short)59, 10));
                }    
            }

            if (user == null) //new user
            {
                return AddUser(userDto);
            }

            // The default administrator takes its own path before the group check, so an unknown
            // group id does not stop an administrator update.
            if (user.IsDefaultAdministrator)
            {
                return SaveAdministratorUser(userDto, user, cultureCode);
            }

            if (group == null)
            {
                return ActionResult.Error(new TranslationEntry(1, 1146));
            }

            user.Description = userDto.Description;
            ((UserCore)user).IsEnabled = userDto.IsEnabled;
            user.Name = userDto.Name;
            user.DefaultPage = userDto.DefaultPage;

            if (userDto.IsPasswordChanged)
            {
                // The same value is passed for both arguments, as every SetPassword call here
                // does.
                user.SetPassword(userDto.Password,
                    userDto.Password);
            }

            // Moving a user is done by adding it to the new group; an unknown group id has already
            // been reported above.
            if (user.Group != group)
            {
                group.AddUser(user);
            }

            Accounts.Persist(user);

            return ActionResult.Success();
        }

        /// <summary>
        /// Administrator can modify only description, password and default page; name, group and IsEnabled are protected
        /// </summary>
        private static ActionResult SaveAdministratorUser(UserDto userDto, User user, string cultureCode)
        {
            // protectedFields collects changes that are refused, and updatedFields collects those
            // that will be applied; both hold translated field names for the result message.
            var protectedFields = new List<string>();
            var updatedFields = new List<string>();

            if (!userDto.IsEnabled)
            {
                protectedFields.Add(DictionaryConstants.ENABLED.Translate(cultureCode));
                // The DTO is changed in place, so the caller's copy comes back enabled and, below,
                // with the stored name.
                userDto.IsEnabled = true;

            }

            // The group is never applied on this path, so a different group id is only reported,
            // not reset.
            if (userDto.UserGroupId != TheSupervisor.Instance.Accounts.Administrators.PersistenceState.Id)
            {
                protectedFields.Add(DictionaryConstants.GROUP[cultureCode]);
            }

            if (userDto.Name != user.Name)
            {
                protectedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, 1, 1));
                userDto.Name = user.Name;
            }

            if (userDto.IsPasswordChanged)
            {
                updatedFields.Add(DictionaryConstants.PASSWORD[cultureCode]);
            }

            if (userDto.Description != user.Description)
            {
                updatedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, DictionaryConstants.DESCRIPTION));
            }

            if(userDto.DefaultPage != user.DefaultPage)
            {
                updatedFields.Add(DictionaryFacade.GetDictionaryItem(cultureCode, 0, 201));
            }

            // When nothing changeable differs, nothing is persisted: the result is an error
            // listing refused fields, or a success entry if the request changed nothing at all.
            if (updatedFields.Count == 0)
            {
                return protectedFields.Count > 0
                    ? ActionResult.Error(c => string.Format(DictionaryFacade.GetDictionaryItem(c.Name, 11008, 10),
                        StringHelper.Listing(protectedFields)))
                    : ActionResult.Success(new TranslationEntry(10, 11005));
            }

            user.Description = userDto.Description;
            user.DefaultPage = userDto.DefaultPage;

            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password,
                    userDto.Password);
            }

            if (updatedFields.Count > 0)
            {
                // Always true at this point, because the zero case returned above.
                Accounts.Persist(user);
            }

            // For example, renaming the administrator while changing its description saves the
            // description and returns a warning naming description as updated and name as
            // protected.
            return protectedFields.Count == 0
                ? ActionResult.Success()
                : ActionResult.Warning(cultureInfo => string.Format(DictionaryFacade.GetDictionaryItem(cultureInfo.Name, 11009, 10),
                    StringHelper.Listing(updatedFields),
                    StringHelper.Listing(protectedFields)));
        }

        private static ActionResult AddUser(UserDto userDto)
        {
            // A new user may not be created as default administrator, so Transform is only reached
            // with IsAdministrator false.
            if (userDto.IsAdministrator)
            {
                return ActionResult.Error(new TranslationEntry(10, 264));
            }

            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId);

            if (group == null)
            {
                return ActionResult.Error(new TranslationEntry(1, 1146));
            }

            var user = Transform(userDto);

            group.AddUser(user);

            Accounts.Persist(user);
            // The persisted id is written back to the DTO so the caller can see it after creation.
            userDto.Id = user.PersistenceState.Id;

            return ActionResult.Success();
        }

        public static ActionResult DeleteUser(UserDto userDto)
        {
            var user = TheSupervisor.Instance.Accounts.GetUser(userDto.Id);
            if (user == null)
            {
                return ActionResult.Error(new TranslationEntry(10, 11002));
            }

            // The default administrator can never be deleted.
            if (user.IsDefaultAdministrator)
            {
                return ActionResult.Error(new TranslationEntry(10, 263));
            }

            if (Accounts.Delete(user))
            {
                return ActionResult.Success();
            }

            // When Accounts.Delete returns false, the result is a warning naming the user rather
            // than an error.
            return ActionResult.Warning(msg => string.Format(DictionaryFacade.GetDictionaryItem(msg.Name, 11010, 10), user.Name));
        }

        /// <summary>
        /// Transforms a UserDto into an entity to be saved in database.
        /// </summary>
        /// <param name="userDto">UserDto to transform into an entity</param>
        private static User Transform(UserDto userDto)
        {
            var user = new User()
            {
                Description = userDto.Description,
                IsDefaultAdministrator = userDto.IsAdministrator
            };
            ((UserCore)user).IsEnabled = userDto.IsEnabled;
            user.Name = userDto.Name;
            user.DefaultPage = userDto.DefaultPage;

            if (userDto.IsPasswordChanged)
            {
                user.SetPassword(userDto.Password,
                    userDto.Password);
            }

            // No null check here: AddUser, the only caller, has already confirmed that this group
            // id exists.
            var group = TheSupervisor.Instance.Accounts.GetGroup(userDto.UserGroupId);
            group.AddUser(user);

            return user;
        }

        #endregion
    }
}
