/*
 * Serves the user administration page. On each request it fetches all groups with their users from
 * the legacy-users service, binds them to the users grid and group selector, and fills the two
 * password-expiration combos. A request with modality=ajax is first passed on as a
 * password-validation remote invocation. On postback the hidden wdeUserAction field selects delete
 * or save; for a save, the posted form is read into a UserDto through the detail grid's decoders,
 * checked, and sent to the service. On failure the connector is given the record and submitted
 * data to show again, and the data is fetched again so the grid reflects the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization.Json;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// The protected fields are the page's controls, and most of their ids are the names the client
    /// record structure and SerializableUser use.
    /// </summary>
    public class AccountsUsers : WebPage
    {
        protected ToolBar ToolBar1;
        protected GeneralMessage GeneralMessage1;
        protected HtmlGenericControl UsersListTitle;
        protected GenericGrid gGridUsers;
        protected GenericContainer UsersListGroupedByGroups;
        protected GenericText lcolGroupName;
        protected GenericText lcolUsers;
        protected GenericContainer userContainer;
        protected GenericText lcolUserName;
        protected GenericText lcolUserDescription;
        protected GenericClientServerConnector GenericClientServerConnector1;
        protected HtmlGenericControl UserDetailTitle;
        protected GenericGrid gGridUserDetail;
        protected GenericContainer GenericContainer1;
        protected GenericCheckBox decEnabled;
        protected GenericContainer GenericContainer3;
        protected GenericText detGroup;
        protected GenericSelect decGroup;
        protected GenericContainer cntName;
        protected GenericText detUserName;
        protected GenericTextBox decName;
        protected GenericContainer GenericContainer2;
        protected GenericText detPassword;
        protected GenericTextBox decPassword;
        protected GenericContainer GenericContainer5;
        protected GenericText detDescription;
        protected GenericTextArea decDescription;
        protected GenericContainer cntLink;
        protected GenericText detLink;
        protected GenericTextArea decLink;
        protected GenericContainer cntPasswordExpirationDate;
        protected GenericText detPasswordExpirationDate;
        protected GenericTextBox decPasswordExpirationDate;
        /// <summary>
        /// Add offers no leave-unchanged entry and edit does; ReadPostedData chooses between the
        /// two by whether the posted id matches an already loaded user.
        /// </summary>
        protected GenericSelect decPasswordExpirationDatesForAdd;
        protected GenericSelect decPasswordExpirationDatesForEdit;
        protected SubtabMenuAccounts SubtabMenuAccounts1;
        protected PageTitle PageTitle1;

        public override string RouteId
        {
            get { return "users-settings"; }
        }
        protected override int BusinessFunctionId
        {
            get { return 9; }
        }

        /// <summary>
        /// Holds the groups-with-users response; it is replaced after any postback action, and
        /// UserToSerialize reads its auto-login setting from it.
        /// </summary>
        private Dto<UsersResponseDto> _dto;

        protected void Page_Load(object sender, EventArgs e)
        {
            HandleRix();
            cntLink.Visible = false;
            gGridUsers.EmptyDataMessage = Translate((short)1158);
            // The grid calls UserToSerialize on each user to produce the flat record the client
            // side reads.
            GenericGrid.GetObjectToSerialize getObject = new GenericGrid.GetObjectToSerialize(UserToSerialize);
            gGridUsers.Transformer = getObject;
            // Must be loaded before LoadData and before the postback branch, which both read
            // _dto.Result.Groups.
            _dto = Get<Dto<UsersResponseDto>>("legacy-users", "all").Data;
            LoadData();
            // Maps each client record key to the id of the control that shows it; the ids match
            // the field names of SerializableUser.
            GenericClientServerConnector1.RecordStruct = this.Context.Server.HtmlEncode("{ \"recid\":\"wdeRecordId\", \"isactive\":\"decEnabled\", \"username\":\"decName\", \"password\":\"decPassword\", \"group\":\"decGroup\", \"description\":\"decDescription\", \"userlink\":\"decLink\", \"passwordExpirationDate\":\"decPasswordExpirationDate\", \"passwordExpirationDatesForAdd\":\"passwordExpirationDatesForAdd\", \"passwordExpirationDatesForEdit\":\"passwordExpirationDatesForEdit\" }");
            if (IsPostBack)
            {
                // Taken from the load made before the action, so a save can tell an edit from an
                // add and copy an old expiration date.
                List<UserDto> existingUsersData = _dto.Result.Groups.SelectMany(x => x.Users).ToList();
                ActionProcess(existingUsersData);
                // Fetched again so the grid and selectors show the state after the delete or save.
                _dto = Get<Dto<UsersResponseDto>>("legacy-users", "all").Data;
                LoadData();
            }
            SetLabels();
        }

        protected override void SetImages()
        {
        }
        protected override void SetLabels()
        {
            UsersListTitle.InnerText = Translate(DictionaryConstants.USERS);
            UserDetailTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            lcolGroupName.HeaderText = SanitizationHelper.Sanitize(Translate(DictionaryConstants.GROUP));
            lcolUserName.HeaderText = SanitizationHelper.Sanitize(Translate((short)1));
            lcolUserDescription.HeaderText = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION));
            // Fields
            decEnabled.Label = Translate(DictionaryConstants.ENABLED);
            // The asterisk marks name and group as mandatory, the two fields CheckData requires.
            detUserName.Label = Translate((short)1) + "*";
            detPassword.Label = Translate(DictionaryConstants.PASSWORD);
            detDescription.Label = Translate(DictionaryConstants.DESCRIPTION);
            detGroup.Label = Translate(DictionaryConstants.GROUP) + "*";
            decGroup.FirstRowText = " - " + SanitizationHelper.Sanitize(Translate(DictionaryConstants.SELECT)) + " - ";
            // The expiration label embeds the culture's short date pattern, for example a pattern
            // such as d/M/yyyy, through the PasswordExpirationX format string.
            string format = CultureInfo.DateTimeFormat.ShortDatePattern.Trim();
            detPasswordExpirationDate.Label = string.Format(Translate(DictionaryConstants.PasswordExpirationX), format);
            gGridUsers.EmptyDataMessage = SanitizationHelper.Sanitize(Translate((short)1158));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
        }

        private static bool CheckData(UserDto user)
        {
            // A user passes only with a non-empty name and a group id other than 0.
            return !string.IsNullOrEmpty(user.Name) && user.UserGroupId != 0;
        }

        /// <summary>
        /// It checks the User Action and processes it.
        /// </summary>
        private void ActionProcess(List<UserDto> existingUsersData)
        {
            string userAction = Request.Form.Get("wdeUserAction");

            UserDto postedUser = new UserDto();
            var id = 0;
            // A non-numeric record id leaves id at 0, which matches no loaded user and so is
            // treated as an add.
            int.TryParse(Request.Form.Get("wdeRecordId").ToString(), out id);
            postedUser.Id = id;
            // Any other action value, including none, changes nothing on the server.
            switch (userAction)
            {
                case "deleting":
                    {
                        // Only the Id is filled in on the DTO sent for deletion.
                        var deleteResult = Delete(postedUser); //delete
                        if (deleteResult.IsSuccessful == false)
                        {
                            //show error
                            GeneralMessage1.Text = deleteResult.Message;
                            // The connector is given the record id and an error state so the
                            // client reopens that record.
                            GenericClientServerConnector1.RecordId = postedUser.Id.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                        }
                    }
                    break;
                case "saving":
                    {
                        // Null when no loaded user has this id, which makes ReadPostedData use the
                        // add combo.
                        var previousUserData = existingUsersData.FirstOrDefault(x => x.Id == postedUser.Id);
                        bool invalidData;
                        // invalidData comes back true only when leave-unchanged was chosen without
                        // an existing user.
                        postedUser = ReadPostedData(postedUser, previousUserData, out invalidData);
                        if (CheckData(postedUser) && !invalidData)
                        {
                            //save
                            var saveResult = Save(postedUser);
                            // The record id is returned to the client whether or not the save
                            // succeeds.
                            GenericClientServerConnector1.RecordId = postedUser.Id.ToString();
                            if (saveResult.IsSuccessful == false)
                            {
                                //show error
                                GeneralMessage1.Text = saveResult.Message;
                                GeneralMessage1.Type = GeneralMessageType.Stop;
                                GenericClientServerConnector1.UserAction = "saving";
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                                // The submitted values go back in serialized form so the client
                                // can refill the form after the error.
                                GenericClientServerConnector1.UserActionResultSubmittedData = UserToSerialize(postedUser);
                            }
                        }
                        else
                        {
                            //show error
                            GeneralMessage1.Text = Translate(DictionaryConstants.MandatoryDataIsMissing);
                            GenericClientServerConnector1.RecordId = postedUser.Id.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                            GenericClientServerConnector1.UserActionResultSubmittedData = UserToSerialize(postedUser);
                        }
                        break;
                    }
            }
        }
        private ActionResultDto Delete(UserDto userToDelete)
        {
            return Post<UserDto, ActionResultDto>(userToDelete, "legacy-users", "delete").Data.Result;
        }

        /// <summary>
        /// Returns the expiration dates for the time combo.
        /// </summary>
        /// <param name="includeLeaveUnchanged">Whether to include the leave unchanged value for the edit, when the previous date was deleted.</param>
        private IEnumerable<GenericObject> GetExpirationDates(bool includeLeaveUnchanged)
        {
            var results = new List<GenericObject>();

            // Each choice is computed from the current UTC time on every request; for example, the
            // 90-day entry is now plus 90 days.
            var values = new[] {
                (Label: string.Format(Translate(DictionaryConstants.X_DAYS), "90"), Value: DateTime.UtcNow.AddDays(90)),
                (Label: string.Format(Translate(DictionaryConstants.X_DAYS), "180"), Value: DateTime.UtcNow.AddDays(180)),
                (Label: string.Format(Translate(DictionaryConstants.X_YEAR), "1"), Value: DateTime.UtcNow.AddYears(1)),
            };

            if (includeLeaveUnchanged)
            {
                // The key -1 equals PasswordExpirationInSecondsLeaveUnchanged, which
                // ReadPostedData maps back to the previous date.
                var unchanged = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1206); // Leave unchanged
                results.Add(new GenericObject(-1L, unchanged));
            }

            foreach (var v in values)
            {
                // Keys are Unix seconds; UtcNow has offset zero here, so FromUnixTimeSeconds in
                // ReadPostedData returns the same instant, truncated to the second.
                var seconds = new DateTimeOffset(v.Value).ToUnixTimeSeconds();
                var label = v.Label;
                results.Add(new GenericObject(seconds, label));
            }
            // Key 0 equals PasswordExpirationInSecondsNever and is always the last option.
            results.Add(new GenericObject(0L, DictionaryConstants.Never[CultureCode]));
            return results;
        }

        /// <summary>
        /// Sentinel combo keys shared by GetExpirationDates, ReadPostedData and UserToSerialize;
        /// real dates are positive Unix seconds.
        /// </summary>
        private const long PasswordExpirationInSecondsLeaveUnchanged = -1;
        private const long PasswordExpirationInSecondsNever = 0;

        private void HandleRix()
        {
            // Only a form post with modality=ajax is handled here; its password and query fields
            // go to the service as a validation request.
            var isRix = Request.Form["modality"] == "ajax";
            if (!isRix)
            {
                return;
            }
            var password = Request.Form.Get("password");
            var validationType = Request.Form["query"];
            var dto = new PasswordValidationInvocationDto { Password = password, ValidationTypeString = validationType };
            RemoteInvocation("legacy-users", "actions", dto, "invocation", "password-validation");
        }

        private void LoadData()
        {
            // One list feeds both the grouped users grid and the group selector.
            var groups = _dto.Result.Groups.Cast<object>().ToList();
            gGridUsers.ObjectList = groups;
            decGroup.AvailableList = groups;
            decPasswordExpirationDatesForAdd.AvailableList = GetExpirationDates(false).Cast<object>().ToList();
            decPasswordExpirationDatesForEdit.AvailableList = GetExpirationDates(true).Cast<object>().ToList();
        }

        private UserDto ReadPostedData(UserDto postedUser, UserDto previousUserData, out bool invalidExpirationDate)
        {
            invalidExpirationDate = false;
            //prepare decoders
            decName.ReadFromPost = true;
            decDescription.ReadFromPost = true;
            decEnabled.ReadFromPost = true;
            decGroup.ReadFromPost = true;
            decPassword.ReadFromPost = true;
            decLink.ReadFromPost = true;
            decPasswordExpirationDate.ReadFromPost = false;
            decPasswordExpirationDatesForAdd.ReadFromPost = true;
            decPasswordExpirationDatesForEdit.ReadFromPost = true;
            gGridUserDetail.LoadRenderingStructure();
            // Read the post and fill up the class. ASP.Net must decode itself the post automatically
            UserGroupDto postedUserGroup = new UserGroupDto();
            // A group key that is missing, non-numeric or outside the int range leaves
            // postedUserGroup null, so UserGroupId is not set here.
            if (decGroup.SelectedKeys.Count > 0)
            {
                try
                {
                    var intId = int.Parse(decGroup.SelectedKeys[0]);
                    postedUserGroup.Id = intId;
                }
                catch (FormatException)
                {
                    postedUserGroup = null;
                }
                catch (OverflowException)
                {
                    postedUserGroup = null;
                }
            }
            else
            {
                postedUserGroup = null;
            }
            // Text controls are read from the first selected key.
            postedUser.Name = decName.SelectedKeys[0];
            postedUser.Description = decDescription.SelectedKeys[0];
            postedUser.Password = decPassword.SelectedKeys[0];
            // The checkbox counts as ticked when its own id appears among the posted keys.
            postedUser.IsEnabled = decEnabled.SelectedKeys.Contains("decEnabled");
            postedUser.PasswordExpirationDate = null;
            // The edit combo is used when the posted id matched a loaded user, otherwise the add
            // combo.
            var combo = previousUserData != null ? decPasswordExpirationDatesForEdit : decPasswordExpirationDatesForAdd;
            // Without a parseable selection the expiration stays null. For example, key 1700000000
            // becomes that UTC instant, -1 on edit copies the old date, and 0 clears it.
            if (combo.SelectedKeys.Count > 0 && long.TryParse(combo.SelectedKeys[0], out var seconds))
            {
                if (seconds == PasswordExpirationInSecondsLeaveUnchanged)
                {
                    // only available in the edit form
                    if (previousUserData != null)
                        postedUser.PasswordExpirationDate = previousUserData.PasswordExpirationDate;
                    else
                    {
                        // This branch should not be possible
                        postedUser.PasswordExpirationDate = null;
                        // This flag makes ActionProcess reject the save with the missing-data
                        // message.
                        invalidExpirationDate = true;
                    }
                }
                else if (seconds == PasswordExpirationInSecondsNever)
                {
                    postedUser.PasswordExpirationDate = null;
                }
                else
                {
                    postedUser.PasswordExpirationDate = DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
                }
            }
            // Without a valid group, UserGroupId keeps whatever the incoming DTO held.
            if (postedUserGroup != null)
            {
                postedUser.UserGroupId = postedUserGroup.Id;
            }
            return postedUser;
        }
        private ActionResultDto Save(UserDto userToSave)
        {
            return Post<UserDto, ActionResultDto>(userToSave, "legacy-users", "save").Data.Result;
        }
        /// <summary>
        /// Builds the client record for one user; the auto-login link is filled only when the
        /// setting is on.
        /// </summary>
        private object UserToSerialize(object o)
        {
            var url = Request.Url.Authority;
            string userLink = string.Empty;
            UserDto user = (UserDto)o;
            if (_dto.Result.GenericSettingsEnableUserAutoLogin)
            {
                // The link carries the URL-encoded name and encrypted password plus the session
                // language id, prefixed by the request authority.
                userLink = $"{url}/Login.aspx?arg1={HttpUtility.UrlEncode(user.Name)}&arg2={HttpUtility.UrlEncode(user.PasswordEncryption)}&arg3={SessionHelper.LanguageId}";
            }

            return new SerializableUser
            {
                wdeRecordId = user.Id,
                decDescription = user.Description ?? string.Empty,
                decEnabled = user.IsEnabled,
                decName = user.Name ?? string.Empty,
                decPassword = user.Password ?? "LeAvEuNcHaNgEd",
                decGroup = user.UserGroupId,
                decLink = userLink,
                decPasswordExpirationDate = user.PasswordExpirationDate?.ToString("dd/MM/yyyy") ?? Constants.DictionaryConstants.Never[CultureCode],
                decPasswordExpirationDatesForAdd = PasswordExpirationInSecondsNever,
                decPasswordExpirationDatesForEdit = PasswordExpirationInSecondsLeaveUnchanged,
            };
        }
    }

    /// <summary>
    /// Most field names equal the control ids in RecordStruct, so the client can match each value
    /// to its control.
    /// </summary>
    class SerializableUser
    {
        public int wdeRecordId;
        public string decDescription;
        public bool decEnabled;
        public string decName;
        public string decPassword;
        public int decGroup;
        public string decLink;
        public string decPasswordExpirationDate;
        public long decPasswordExpirationDatesForAdd;
        public long decPasswordExpirationDatesForEdit;
    }

    class SerializableExpirationDate
    {
        public long Id;
        public string Name;
    }
}
