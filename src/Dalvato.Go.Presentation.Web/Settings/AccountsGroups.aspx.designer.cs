namespace Dalvato.Go.Presentation.Web.Settings
{
	public partial class AccountsGroups
	{
		protected global::System.Web.UI.WebControls.Content Content1;
		protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
		protected global::System.Web.UI.WebControls.Content Content3;
		protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl GroupsListTitle;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridGroups;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer groupContainer;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText colGroupName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText colGroupDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl GroupDetailsTitle;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridGroupDetails;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer1;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox decEnabled;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer2;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lblName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextBox decName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer4;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lblDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextArea decDescription;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl GroupPermissionsTitle;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl colPermissions;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridGroupPermissions;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container10;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText categoryDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container11;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText text10;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText text11;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer Container12;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox decPermissions;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText text12;
		protected global::System.Web.UI.WebControls.Content Content4;
		protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuAccounts SubtabMenuAccounts1;
		protected global::System.Web.UI.WebControls.Content Content5;
		protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
	}
}
