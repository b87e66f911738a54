namespace Dalvato.Go.Presentation.Web.Settings
{
	public partial class AccountsUsers
	{
		protected global::System.Web.UI.WebControls.Content Content1;
		protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
		protected global::System.Web.UI.WebControls.Content Content3;
		protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl UsersListTitle;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridUsers;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer UsersListGroupedByGroups;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lcolGroupName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lcolUsers;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer userContainer;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lcolUserName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText lcolUserDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl UserDetailTitle;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericGrid gGridUserDetail;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer1;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox decEnabled;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer3;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText detGroup;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericSelect decGroup;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer cntName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText detUserName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextBox decName;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer2;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText detPassword;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextBox decPassword;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer GenericContainer5;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText detDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextArea decDescription;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericContainer cntLink;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericText detLink;
		protected global::Dalvato.Go.Presentation.Web.UC.GenericTextArea decLink;
		protected global::System.Web.UI.WebControls.Content Content4;
		protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuAccounts SubtabMenuAccounts1;
		protected global::System.Web.UI.WebControls.Content Content5;
		protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
	}
}
