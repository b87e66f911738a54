/*
 * Shows the user groups and the full permission list in grids, and on postback saves or deletes a
 * group. Page_Load fetches groups and permissions from the backend and binds them on every
 * request. On postback it runs the posted action, then fetches and binds again so the grids show
 * the result. A save reads the posted controls into a UserGroupDto, requires a name, and posts it
 * to the backend. On any failure the message goes to GeneralMessage1 and the connector gets the
 * record id, action and result type, so the client can reopen the record. GroupToSerialize shapes
 * each group for the client, both for the grid and for returning submitted data after an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Permissions;
using Dalvato.Go.Backend.Shared.Dto.Business.Users;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using System.Web;

namespace Dalvato.Go.Presentation.Web.Settings
{
	public class AccountsGroups : WebPage
	{
		/// <summary>
		/// Backend response with the groups and every available permission. It is replaced after a
		/// postback action.
		/// </summary>
		private Dto<UsersGroupsResponseDto> _dto;

		protected ToolBar ToolBar1;
		protected GeneralMessage GeneralMessage1;
		protected HtmlGenericControl GroupsListTitle;
		protected GenericGrid gGridGroups;
		protected GenericContainer groupContainer;
		protected GenericText colGroupName;
		protected GenericText colGroupDescription;
		protected GenericClientServerConnector GenericClientServerConnector1;
		protected HtmlGenericControl GroupDetailsTitle;
		protected GenericGrid gGridGroupDetails;
		protected GenericContainer GenericContainer1;
		protected GenericCheckBox decEnabled;
		protected GenericContainer GenericContainer2;
		protected GenericText lblName;
		protected GenericTextBox decName;
		protected GenericContainer GenericContainer4;
		protected GenericText lblDescription;
		protected GenericTextArea decDescription;
		protected HtmlGenericControl GroupPermissionsTitle;
		protected HtmlGenericControl colPermissions;
		protected GenericGrid gGridGroupPermissions;
		protected GenericContainer Container10;
		protected GenericText categoryDescription;
		protected GenericContainer Container11;
		protected GenericText text10;
		protected GenericText text11;
		protected GenericContainer Container12;
		protected GenericCheckBox decPermissions;
		protected GenericText text12;
		protected SubtabMenuAccounts SubtabMenuAccounts1;
		protected PageTitle PageTitle1;

		protected override int BusinessFunctionId
		{
			get { return (int)BusinessFunctionsEnum.UsersManagement; }
		}

		public override string RouteId
		{
			get
			{
				return "users-settings";
			}
		}

        protected void Page_Load(object sender, EventArgs e)
		{
            // set the function to translate the object to send to the client: here it just serializes the object
            gGridGroups.Transformer = GroupToSerialize;
            // Maps client record keys to the field names that GroupToSerialize writes into
            // SerializableGroup. The nested decPermissions entry tells the client that each
            // permission item is keyed by PermissionDictionaryID, with its checked state in
            // IsEnabled.
            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode("{ \"recid\":\"wdeRecordId\", \"isactive\":\"decEnabled\", \"name\":\"decName\", \"description\":\"decDescription\", \"decPermissions\":{\"subid\":\"PermissionDictionaryID\", \"subvalue\":\"IsEnabled\" }}");
            // get data from backend
            _dto = Get<Dto<UsersGroupsResponseDto>>("groups", "all");
            // The grids are bound before ActionProcess runs, because ReadPostedData loads their
            // rendering structures to read the posted values.
            LoadData();
            if (IsPostBack) {
				// The permission list from this first fetch decides which permissions get a
				// setting in the saved group.
				ActionProcess(_dto.Result.Permissions);
				// Fetches again after the save or delete, so the grids show the backend state
				// after the change.
				_dto = Get<Dto<UsersGroupsResponseDto>>("groups", "all");
                LoadData();
            }
            SetLabels();
		}

        protected override void SetImages()
        {
            // add any image to set in controls
        }

        /// <summary>
        /// method called by the base class at the end of the single init event it uses to set texts in controls
        /// </summary>
        protected override void SetLabels()
        {
            GroupsListTitle.InnerText = Translate((short)1157);
            colGroupName.HeaderText = Translate(DictionaryConstants.NAME).Sanitize();
            colGroupDescription.HeaderText = Translate(DictionaryConstants.DESCRIPTION).Sanitize();
            GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            decEnabled.Label = Translate(DictionaryConstants.ENABLED);
            lblName.Label = Translate(DictionaryConstants.NAME) + "*";
            lblDescription.Label = Translate(DictionaryConstants.DESCRIPTION);
            GroupPermissionsTitle.InnerText = Translate(DictionaryConstants.PERMISSIONS);
            colPermissions.InnerText = Translate(DictionaryConstants.PERMISSIONS);
            gGridGroups.EmptyDataMessage = Translate((short)1158).Sanitize();
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
            PageTitle1.AddLevel(Translate((short)1157));
        }

        /// <summary>
        /// Check if the submitted data are valid
        /// </summary>
        /// <param name="data">the data to check</param>
        /// <returns>true if data are valid</returns>
        private static bool CheckData(UserGroupDto data)
        {
            // Only the name is required, so a null or empty name fails and a missing description
            // passes. This matches the asterisk added to the name label.
            return !string.IsNullOrEmpty(data.Name);
        }

        /// <summary>
        /// Null name or description become empty strings. A permission counts as enabled when
        /// Settings is 1 or more, so 0 gives false and 1 or 2 give true. A group with no
        /// PermissionsSettings keeps the empty list that the constructor creates.
        /// </summary>
        private static object GroupToSerialize(object o)
        {
            var grp = (UserGroupDto) o;
            var ret = new SerializableGroup {
                wdeRecordId = grp.Id,
                decName = grp.Name ?? string.Empty,
                decDescription = grp.Description ?? string.Empty,
                decEnabled = grp.IsActive,
            };
            if (grp.PermissionsSettings == null) return ret;
            foreach (var prg in grp.PermissionsSettings)
            {
                var per = new SerializablePermission
                {
                    GroupPermissionID = prg.Id,
                    PermissionDictionaryID = prg.Permission.Id,
                    IsEnabled = prg.Settings >= 1
                };
                ret.decPermissions.Add(per);
            }
            return ret;
        }

        /// <summary>
        /// execute the action required by client (saving or deleting a record) and show an error message if action fails
        /// </summary>
        /// <param name="allPermissions">the permission list used to create the edit permission panel</param>
        private void ActionProcess(List<PermissionDto> allPermissions)
        {
            // Only "deleting" and "saving" are handled. Any other value, or none, leaves the page
            // unchanged.
            var userAction = Request.Form.Get("wdeUserAction");
            var dataToSave = new UserGroupDto();
            int id;
            // If the posted id is not numeric, TryParse leaves id at 0. For example, "abc" gives
            // 0.
            int.TryParse(Request.Form.Get("wdeRecordId").ToString(), out id);
            dataToSave.Id = id;
            switch (userAction)
            {
                case "deleting":
                {
                    // A delete sends only the Id. All other fields of the DTO stay at their
                    // defaults.
                    var resp = Delete(dataToSave);
                    if (!resp.IsSuccessful)
                    {
                        GeneralMessage1.Text = resp.Message;
                        // A failed delete is reported to the client with the save-error result
                        // type on the same record id.
                        GenericClientServerConnector1.RecordId = dataToSave.Id.ToString();
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    }
                    break;
                }
                case "saving":
                {
                        // Fills the DTO that already holds the Id, so the Id parsed above is kept.
                        dataToSave = ReadPostedData(dataToSave, allPermissions);
                        if (CheckData(dataToSave))
                        {
                            var res = Save(dataToSave);
                            GenericClientServerConnector1.RecordId = dataToSave.Id.ToString();
                            // check for errors during save
                            if (!res.IsSuccessful)
                            {
                                GeneralMessage1.Text = res.Message;
                                GeneralMessage1.Type = GeneralMessageType.Stop;
                                GenericClientServerConnector1.UserAction = "saving";
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                                // Sends back what the user entered, in the same shape as the grid
                                // rows, so the client can show it again.
                                GenericClientServerConnector1.UserActionResultSubmittedData = GroupToSerialize(dataToSave);
                            }
                        }
                        // else data are not complete or valid
                        else
                        {
                            // Invalid data never reaches the backend. ErrorOnValidate lets the
                            // client tell this case apart from a backend ErrorOnSave.
                            GeneralMessage1.Text = Translate(DictionaryConstants.MandatoryDataIsMissing);
                            GenericClientServerConnector1.RecordId = dataToSave.Id.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            GenericClientServerConnector1.UserActionResultSubmittedData = GroupToSerialize(dataToSave);
                        }
                    break;
                }
            }
        }

        private ActionResultDto Delete(UserGroupDto toDelete)
        {
            var dto = Post<UserGroupDto, ActionResultDto>(toDelete, "groups", "delete");
            // Returns the action result from the backend response, which carries IsSuccessful and
            // Message.
            return dto.Data.Result;
        }

        /// <summary>
        /// Load objects to grids
        /// </summary>
        private void LoadData()
        {
            gGridGroups.ObjectList = _dto.Result.Groups.Cast<object>().ToList();
            // The permissions are wrapped in one object whose property name matches the
            // decPermissions checkbox list. The permission grid therefore gets a list of exactly
            // one object that holds every permission.
            var permissionsHolder = new { decPermissions = _dto.Result.Permissions };
            gGridGroupPermissions.ObjectList = (new[] { permissionsHolder }).ToList().Cast<object>().ToList();
        }

        /// <summary>
        /// read data posted from view
        /// </summary>
        /// <param name="postedGroup">the user group to add data to</param>
        /// <param name="allPermissions">the list of available permissions</param>
        /// <returns>a group with all posted data</returns>
        private UserGroupDto ReadPostedData(UserGroupDto postedGroup, List<PermissionDto> allPermissions)
        {
            // read data in all controls
            decName.ReadFromPost = true;
            decDescription.ReadFromPost = true;
            decEnabled.ReadFromPost = true;
            decPermissions.ReadFromPost = true;
            // The ReadFromPost flags are set before these structures load, and SelectedKeys is
            // read only after both loads.
            gGridGroupDetails.LoadRenderingStructure();
            gGridGroupPermissions.LoadRenderingStructure();
            // For text controls, the first selected key holds the entered text.
            postedGroup.Name = decName.SelectedKeys[0];
            postedGroup.Description = decDescription.SelectedKeys[0];
            // The group is active only when the key "decEnabled" is among the checkbox's selected
            // keys.
            postedGroup.IsActive = decEnabled.SelectedKeys.Contains("decEnabled");
            foreach (var per in allPermissions)
            {
                var perToSave = new PermissionSettingDto
                {
                    Permission = per,
                    Settings = decPermissions.SelectedKeys.Contains("decPermissions_" + per.Id.ToString()) ? 1 : 0,
                };
                // The list is created on first use. With an empty permission list,
                // PermissionsSettings stays as it came in.
                if (postedGroup.PermissionsSettings == null) postedGroup.PermissionsSettings = new List<PermissionSettingDto>();
                postedGroup.PermissionsSettings.Add(perToSave);
            }
            return postedGroup;
        }


        private ActionResultDto Save(UserGroupDto toSave)
        {
            var dto = Post<UserGroupDto, ActionResultDto>(toSave, "groups", "save");
            return dto.Data.Result;
        }
    }

    /// <summary>
    /// my personal created class that will be serialized to transport data from submission to callbacks
    /// of record saving and validating
    /// </summary>
    class SerializableGroup
    {
        /// <summary>
        /// These field names are the targets in the connector's RecordStruct mapping, so renaming
        /// one changes what the client receives.
        /// </summary>
        public int wdeRecordId;
        public string decName;
        public string decDescription;
        public bool decEnabled;
        public IList<SerializablePermission> decPermissions;

        public SerializableGroup()
        {
            // Starts with an empty list, so GroupToSerialize can add items without a null check
            // and a group with no permissions serializes an empty array.
            decPermissions = new List<SerializablePermission>();
        }
    }

    /// <summary>
    /// my personal created class to serialize a user permission in a group
    /// </summary>
    class SerializablePermission
    {
        /// <summary>
        /// PermissionDictionaryID is the sub-key the client matches on. GroupPermissionID carries
        /// the setting's own id.
        /// </summary>
        public int GroupPermissionID;
        public bool IsEnabled;
        public int PermissionDictionaryID;
    }
}
