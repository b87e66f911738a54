/*
 * Runs the user-accounts settings page: on each load it fills the users grid and the group
 * drop-down from the list of groups, and on postback it reads the posted user action, then saves
 * or deletes one user record. Page_Load wires UserToSerialize as the grid's transformer, loads
 * data, then on postback runs ActionProcess and loads again so the grid reflects any change.
 * Failed saves, failed deletes and validation errors are reported through GeneralMessage1 and
 * GenericClientServerConnector1, which also carries the submitted record back to the browser so
 * the user's input is kept.
 */
using System;
using System.Web.UI;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Settings.Accounts;
using AM = Dalvato.Go.Presentation.Web.Settings.Accounts.AccountsManager;

using System.Collections.Generic;

using System.Web;

namespace Dalvato.Go.Presentation.Web.Settings
{
	/// <summary>
	///		Accounts users list page
	/// </summary>
	public partial class AccountsUsers : WebPage
	{
		/// <summary>
		/// Gets the id of the business function
		/// </summary>
		protected override int BusinessFunctionId
		{
			get { return 9; }
		}

		/// <summary>
		/// This method check data for controlled inputs
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		static bool CheckData(UserDTO user)
		{
			// A user is valid only with a non-empty name and a group; for example, name "ops" with
			// no group selected fails, because ReadPostedData leaves Group unset in that case.
			if ( !(String.IsNullOrEmpty(user.Name)) && user.Group != null)
				return true;
			else
				return false;
		}

		private void ActionProcess()
		{
			string userAction = Request.Form.Get("wdeUserAction");

			UserDTO record = new UserDTO();

            object tmpId = Request.Form.Get("wdeRecordId");
            int id = 0;

            // A missing or non-numeric record id stops processing with an exception instead of
            // acting on id 0.
            if (!int.TryParse(tmpId.ToString(), out id))
            {
                throw new ApplicationException("An error occurred while retrieving the record ID.");
            }

			record.Id = id;

			switch(userAction)
			{
				// A failed delete is reported to the client as a failed save on the same record
				// id, so the page shows the error while keeping that record.
				case "deleting":
				{
					ActionResult deleteResult = Delete(record);

					if ( deleteResult.Type != ActionResultType.Success)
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
					//Format data with current user operations
					record = ReadPostedData(record);

					// Validation runs on the posted data before any save, so an invalid record
					// never reaches AccountsManager.
					if ( CheckData(record) )
					{
						ActionResult saveResult = Save(record);

						GenericClientServerConnector1.RecordId = record.Id.ToString();

						if (saveResult.Type != ActionResultType.Success)
						{
							GeneralMessage1.Text = saveResult.GetMessage(CultureInfo);
							GenericClientServerConnector1.UserAction = "saving";
							GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
							//Create a Valid Serializable User Object
							GenericClientServerConnector1.UserActionResultSubmittedData = UserToSerialize(record);
						}
					}
					else
					{
						// On validation failure the user's input is serialized back, so the form
						// is refilled rather than cleared.
						GeneralMessage1.Text = Translate((short)1146);
						GenericClientServerConnector1.RecordId = record.Id.ToString();
						GenericClientServerConnector1.UserAction = "saving";
						GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
						//Create a Valid Serializable User Object
						GenericClientServerConnector1.UserActionResultSubmittedData = UserToSerialize(record);
					}
				}
				break;
			}
		}

		private ActionResult Delete(UserDTO userToDelete)
		{
			return AccountsManager.DeleteUser(userToDelete);
		}

		private void LoadData()
		{
			// The same group list feeds both the users grid and the group selector, so both show
			// the same groups.
			List<object> allGroups = new List<object>();
			//LOAD Available groups
			foreach (GroupDTO group in AccountsManager.GetGroups())
				allGroups.Add(group);

			gGridUsers.ObjectList = allGroups;
			decGroup.AvailableList = allGroups;
		}

		/// <summary>
		/// Page_Load
		/// </summary>
		/// <param name="sender">The Sender</param>
		/// <param name="e">The event args</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// The auto-login link container starts hidden on every request.
			cntLink.Visible = false;

			gGridUsers.EmptyDataMessage = Translate((short)1158);

			//<Handlers>
			//Handles how records are serialized for transfer to the browser
			GenericGrid.GetObjectToSerialize serialize = UserToSerialize;
			gGridUsers.Transformer = serialize;
			//</Handlers>

			//<Data load>
			LoadData();
			//</Data load>

			GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize("{ recid:\"wdeRecordId\", isactive:\"decEnabled\", username:\"decName\", password:\"decPassword\", group:\"decGroup\", description:\"decDescription\", userlink:\"decLink\" }");

			// LoadData has already run once, so the group selector has its list before
			// ActionProcess reads the post; the second LoadData picks up the saved or deleted
			// record.
			if (IsPostBack)
			{
				//Do the actions linked to the commands sent by the user
				ActionProcess();
				//Reload the page if any data is changed
				LoadData();
			}

			//Sets Lang to labels
			SetLabels();
		}

		private UserDTO ReadPostedData(UserDTO postedUser)
		{
			// Each input control must be switched to read from the form before
			// LoadRenderingStructure, so that SelectedKeys holds the posted values.
			decName.ReadFromPost = true;
			decDescription.ReadFromPost = true;
			decEnabled.ReadFromPost = true;
			decGroup.ReadFromPost = true;
			decPassword.ReadFromPost = true;
			decLink.ReadFromPost = true;

			gGridUserDetail.LoadRenderingStructure();

			GroupDTO group = new GroupDTO();

			// The selected group key is parsed into a GroupDTO holding only its Id; an empty
			// selection or a key such as "abc" gives null, and then Group is left as it was on the
			// record.
			if (decGroup.SelectedKeys.Count > 0)
				try
				{
					int IdGroupSelected = Int32.Parse(decGroup.SelectedKeys[0]);
					group.Id = IdGroupSelected;
				}
				catch(FormatException)
				{
					group = null;
				}
				catch(OverflowException)
				{
					group = null;
				}
			else
				group = null;
			
			postedUser.Name = decName.SelectedKeys[0];
			postedUser.Description = decDescription.SelectedKeys[0];
			postedUser.Password = decPassword.SelectedKeys[0];
			// The checkbox is on only when its own id appears among the selected keys.
			postedUser.IsActive = decEnabled.SelectedKeys.Contains("decEnabled");
			
			if (group != null)
				postedUser.Group = group;

			return postedUser;
		}

		private ActionResult Save(UserDTO userToSave)
		{
			return AccountsManager.SaveUser(userToSave, SessionHelper.CultureCode);
		}

		/// <summary>
		/// Sets the correct image for each icon
		/// </summary>
		protected override void SetImages()
		{
		}

		/// <summary>
		///		Set UI labels with translated values of the current language
		/// </summary>
		protected override void SetLabels()
		{
			UsersListTitle.InnerText = Translate(DictionaryConstants.USERS);

			UserDetailTitle.InnerText = Translate(DictionaryConstants.DETAILS);

			lcolGroupName.HeaderText = Translate(DictionaryConstants.GROUP);
			lcolUserName.HeaderText = Translate((short)1);
			lcolUserDescription.HeaderText = Translate(DictionaryConstants.DESCRIPTION);

			decEnabled.Label = Translate(DictionaryConstants.ENABLED);

			detUserName.Label = Translate((short)1) + "*";
			detPassword.Label = Translate(DictionaryConstants.PASSWORD);
			detDescription.Label = Translate(DictionaryConstants.DESCRIPTION);

			detGroup.Label = Translate(DictionaryConstants.GROUP) + "*";

			decGroup.FirstRowText = " - " + Translate(DictionaryConstants.SELECT) + " - ";

			gGridUsers.EmptyDataMessage = Translate((short)1158);
		}

		/// <summary>
		///		Sets the title
		/// </summary>
		protected override void SetTitle()
		{
			PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
			PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
			PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
		}

		/// <summary>
		/// Serializes an object from the list of records to FORMAT simple, safe and translated objects
		/// </summary>
		/// <param name="o">The object to serialize</param>
		/// <returns></returns>
		private object UserToSerialize(object o)
		{
			string host = Request.Url.Authority;
            // Link arguments are the URL-encoded user name, the URL-encoded encrypted password and
            // the session language id; a name "a b" becomes "a+b" in the link.
            string linkFormat = "{0}/Login.aspx?arg1={1}&arg2={2}&arg3={3}";
            string linkComposed = string.Empty;

			UserDTO u = (UserDTO)o;

            // The link is built only when auto-login is enabled in the generic settings; otherwise
            // decLink is sent as an empty string.
            if((bool)GenericSettings.EnableUserAutoLogin)
            {
                linkComposed = string.Format(linkFormat, host, HttpUtility.UrlEncode(u.Name), HttpUtility.UrlEncode(u.PasswordEncryption), SessionHelper.LanguageId);
            }

			SerializableUser uc = new SerializableUser();
			uc.wdeRecordId = u.Id;
			uc.decDescription = (u.Description != null) ? u.Description : string.Empty;
			uc.decEnabled = u.IsActive;
			uc.decName = (u.Name != null) ? u.Name : string.Empty;
			// A fixed placeholder string is sent instead of the stored password, so the real
			// password is never serialized to the browser.
			uc.decPassword = "LeAvEuNcHaNgEd";
			// A user without a group is sent with group id 0.
			uc.decGroup = (u.Group != null) ? u.Group.Id : 0;
			uc.decLink = linkComposed;

			return uc;
		}
	}

	/// <summary>
	/// Field names match the control ids in RecordStruct, so the browser can map each value to its
	/// input.
	/// </summary>
	internal class SerializableUser
	{
		public int wdeRecordId;
		public bool decEnabled;
		public int decGroup;
		public string decName;
		public string decPassword;
		public string decDescription;
		public string decLink;
	}
}
