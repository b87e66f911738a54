using System;
using System.Web.UI;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Settings.Accounts;
using AM = Dalvato.Go.Presentation.Web.Settings.Accounts.AccountsManager;

using System.Collections.Generic;

using System.Web;
namespace Dalvato.Go.Presentation.Web.Settings
{
	/// <summary>
	/// Accounts groups list page
	/// </summary>
	public partial class AccountsGroups : WebPage
	{
		/// <summary>
		/// Gets the business function id
		/// </summary>
		protected override int BusinessFunctionId
		{
			get { return 9; }
		}

		private IList<object> _groupsList;
		private IList<object> _permissionsCategoryList;

		/// <summary>
		/// Page load
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The event args</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Handles how records are serialized for transfer to the browser
			GenericGrid.GetObjectToSerialize serialize = GroupToSerialize;
			gGridGroups.Transformer = serialize;

			// Load the page data
			LoadData();

			GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize("{ recid:\"wdeRecordId\", isactive:\"decEnabled\", name:\"decName\", description:\"decDescription\", \"decPermissions\":{subid:\"PermissionDictionaryID\", subvalue:\"IsEnabled\" }}");

			if (IsPostBack)
			{
				// Do the actions linked to the commands sent by the user
				ActionProcess();

				// Reload the page if any data is changed
				LoadData();
			}

			{
				//Translate permission
				var translatedPermissions = new List<string> ();
				
				foreach (GroupPermissionCategoryDTO group in _permissionsCategoryList)
				{
					foreach(GroupPermissionDTO groupPermission in group.Permissions) 
					{
						groupPermission.Translate(this.CultureInfo);

						string palestPath = "permissions_" + groupPermission.Id.ToString();
						translatedPermissions.Add(palestPath);
					}//foreach groupPermissionCategory.Permissions
				}//foreach permissionCategories
			}//translate permissions

			// Set lang to labels
			SetLabels();
		}
		
		/// <summary>
		/// Sets the correct image for each icon
		/// </summary>
		protected override void SetImages()
		{ 
		}

		/// <summary>
		/// Set UI labels with translated values of the current language
		/// </summary>
		protected override void SetLabels()
		{
			GroupsListTitle.InnerText = Translate((short)1157);
			colGroupName.HeaderText = Translate(DictionaryConstants.NAME);
			colGroupDescription.HeaderText = Translate(DictionaryConstants.DESCRIPTION);

			GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
			decEnabled.Label = Translate(DictionaryConstants.ENABLED);
			lblName.Label = Translate(DictionaryConstants.NAME) + "*";
			lblDescription.Label = Translate(DictionaryConstants.DESCRIPTION);

			GroupPermissionsTitle.InnerText = Translate(DictionaryConstants.PERMISSIONS);
			colPermissions.InnerText = Translate(DictionaryConstants.PERMISSIONS);

			gGridGroups.EmptyDataMessage = Translate((short)1158);
		}

		/// <summary>
		/// Sets the title
		/// </summary>
		protected override void SetTitle()
		{
			PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
			PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
			PageTitle1.AddLevel(Translate((short)1157));
		}

		private void ActionProcess()
		{
			string userAction = Request.Form.Get("wdeUserAction");

			GroupDTO record = new GroupDTO();

			Object tmpId = Request.Form.Get("wdeRecordId");
			int id;

			try
			{
				id = Int32.Parse(tmpId.ToString());
			}
			catch (OverflowException ovex)
			{
				throw ovex;
			}
			catch (FormatException fex)
			{
				throw fex;
			}
			
			record.Id = id;

			switch (userAction)
			{
				case "deleting":
					{
						ActionResult deleteResult = Delete(record);

						if (deleteResult.Type != ActionResultType.Success)
						{
							GeneralMessage1.Text = deleteResult.GetMessage(CultureInfo);
							GenericClientServerConnector1.RecordId = record.Id.ToString();
							GenericClientServerConnector1.UserAction = "saving";
							GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
						}
					}
					break;

				case "saving":
					{
						record = ReadPostedData(record);

						if (CheckData(record))
						{
							ActionResult saveResult = Save(record);

							GenericClientServerConnector1.RecordId = record.Id.ToString();

							if (saveResult.Type != ActionResultType.Success)
							{
								GeneralMessage1.Text = saveResult.GetMessage(CultureInfo);
								GenericClientServerConnector1.UserAction = "saving";
								GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
								// Create a valid serializable user object
								GenericClientServerConnector1.UserActionResultSubmittedData = GroupToSerialize(record);
							}
						}
						else
						{
							GeneralMessage1.Text = Translate((short)1146);
							GenericClientServerConnector1.RecordId = record.Id.ToString();
							GenericClientServerConnector1.UserAction = "saving";
							GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
							// Create a valid serializable user object
							GenericClientServerConnector1.UserActionResultSubmittedData = GroupToSerialize(record);
						}
					}
					break;
			}
		}

		private ActionResult Delete(GroupDTO toDelete)
		{
			return AM.DeleteGroup(toDelete);
		}

		private void LoadData()
		{
			// Get general group data
			_groupsList = new List<object>();
			
			// Load the list of groups
			foreach(GroupDTO groupDTO in AM.GetGroups())
				_groupsList.Add(groupDTO);

			gGridGroups.ObjectList = _groupsList;

			// Load the detail of groups
			_permissionsCategoryList = new List<object>();
			foreach (GroupPermissionCategoryDTO permissionCategory in AM.GetPermissionCategories())
				_permissionsCategoryList.Add(permissionCategory);

			//Load permissions categories
			gGridGroupPermissions.ObjectList = _permissionsCategoryList;
		}

		private GroupDTO ReadPostedData(GroupDTO postedGroup)
		{
			decName.ReadFromPost = true;
			decDescription.ReadFromPost = true;
			decEnabled.ReadFromPost = true;
			decPermissions.ReadFromPost = true;

			gGridGroupDetails.LoadRenderingStructure();
			gGridGroupPermissions.LoadRenderingStructure();

			postedGroup.Name = decName.SelectedKeys[0];
			postedGroup.Description = decDescription.SelectedKeys[0];
			postedGroup.IsActive = decEnabled.SelectedKeys.Contains("decEnabled");

			// Get a comprehensive list of possible permissions
			foreach (GroupPermissionDTO permission in AM.GetPermissions())
			{
				GroupPermissionSettingsDTO _perm = new GroupPermissionSettingsDTO();
				_perm.Group = postedGroup;
				_perm.Permission = permission;

				_perm.Settings = decPermissions.SelectedKeys.Contains("decPermissions_" + permission.Id.ToString()) ? 1 : 0;

				postedGroup.PermissionsSettings.Add(_perm);
			}
			
			return postedGroup;
		}

		/// <summary>
		/// Basic checker for data presentation
		/// </summary>
		/// <param name="data">GroupDTO instance with user input</param>
		/// <returns></returns>
		private static bool CheckData(GroupDTO data)
		{
			return !String.IsNullOrEmpty(data.Name);
		}

		private ActionResult Save(GroupDTO toSave)
		{
			return AM.SaveGroup(toSave, SessionHelper.CultureCode);
		}

		/// <summary>
		/// Serializes an object from the list of records to FORMAT simple, safe and translated objects
		/// </summary>
		/// <param name="o">The object to serialize</param>
		/// <returns></returns>
		private static object GroupToSerialize(object o)
		{
			GroupDTO g = (GroupDTO)o;
			SerializableGroup gc = new SerializableGroup();

			gc.wdeRecordId = g.Id;
			gc.decName = (g.Name != null) ? g.Name : string.Empty;
			gc.decDescription = (g.Description != null) ? g.Description : string.Empty;
			gc.decEnabled = g.IsActive;

			foreach (GroupPermissionSettingsDTO p in g.PermissionsSettings)
			{
				SerializablePermission sp = new SerializablePermission();
				sp.GroupPermissionID = p.Id;
				sp.PermissionDictionaryID = p.Permission.Id;
				sp.IsEnabled = (p.Settings >= 1) ? true : false;
				gc.decPermissions.Add(sp);
			}

			return gc;
		}
	}

	internal class SerializableGroup
	{
		public int wdeRecordId;
		public bool decEnabled;
		public string decName;
		public string decDescription;
		public IList<SerializablePermission> decPermissions;

		public SerializableGroup()
		{
			decPermissions = new List<SerializablePermission>();
		}
	}

	internal class SerializablePermission
	{
		public int GroupPermissionID;
		public int PermissionDictionaryID;
		public bool IsEnabled;
	}
}
