using System;
using System.Web.UI.WebControls;
using System.Text;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Settings.Accounts;
using AM = Dalvato.Go.Presentation.Web.Settings.Accounts.AccountsManager;

namespace Dalvato.Go.Presentation.Web.Settings
{
	/// <summary>
	/// Summary description for AccountsView.
	/// </summary>
	public partial class AccountsView : WebPage
	{
		/// <summary>
		/// Gets the business function id
		/// </summary>
		protected override int BusinessFunctionId
		{
			get { return 9; }
		}

		private StringBuilder _builder;

		/// <summary>
		/// Page_Load
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The event args</param>
		protected void Page_Load(object sender, EventArgs e)
		{

			// Recreated on every load so a postback never appends to markup from an earlier
			// request.
			_builder = new StringBuilder();
			
			// Set lang to labels
			SetLabels();

			// Render page
			RenderPage();
		}

		/// <summary>
		/// Sets the correct image for each icon
		/// </summary>
		protected override void SetImages()
		{ 
		}

		/// <summary>
		/// Sets the UI labels with translated values of the current language
		/// </summary>
		protected override void SetLabels()
		{
			listTitle.InnerText = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, 1, 1157);
		}

		/// <summary>
		/// Sets the title
		/// </summary>
		protected override void SetTitle()
		{
			PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
			PageTitle1.AddLevel(Translate(DictionaryConstants.USERS));
			PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
		}

		/// <summary>
		/// Builds the HTML summary
		/// </summary>
		private void RenderPage()
		{
			// The empty first header cell lines up with the empty leading th in every group row;
			// dictionary key 1157 is the same one used for listTitle.
			_builder.Append("<table class=\"groupslist\"><thead><tr><th scope=\"col\"></th><th scope=\"col\">" +
				SanitizationHelper.Sanitize(Translate((short)1157)) +
				"</th><th scope=\"col\">" +
				SanitizationHelper.Sanitize(Translate(DictionaryConstants.USERS)) +
				"</th></tr></thead><tbody>");
			
			foreach(GroupDTO group in AM.GetGroups())
			{
				_builder.Append("<tr><th></th><td><strong>" + SanitizationHelper.Sanitize(group.Name) + "</strong><br/>" + SanitizationHelper.Sanitize(group.Description) + "</td>");
				
				// The nested users table is emitted only for groups with at least one user.
				if(group.Users.Count > 0)
				{
					// append other users
					_builder.Append("<td class=\"childwrap\"><table class=\"userslist\"><tbody>");
					
					foreach(UserDTO user in group.Users)
					{
						// Rows default to the disabled class; only active users get a plain row.
						string hasRegId = "<tr class=\"disabled\"><th></th><td><strong>";
						if(user.IsActive)
							hasRegId = "<tr><th></th><td><strong>";

						_builder.Append(hasRegId
						                + SanitizationHelper.Sanitize(user.Name)
						                + "</strong><br/>"
						                + SanitizationHelper.Sanitize(user.Description)
						                + "</td></tr>");
					}

					_builder.Append("</tbody></table>");
				}//if user count > 0

				_builder.Append("</td></tr>");

			}//foreach group

			_builder.Append("</tbody></table>");

			// Literal1 writes its Text as-is, so every dynamic value appended above goes through
			// SanitizationHelper.Sanitize first.
			Literal1.Text = _builder.ToString();
		}

	}
}
