namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UC_Login
    {
        protected global::System.Web.UI.WebControls.Image televisLogo;
        protected global::System.Web.UI.WebControls.Label productVersion;
        protected SySmartElement loginSiteName;
        protected SySmartElement loginDataAcquisitionStatus;
        protected SySmartElement loginAlarmStatus;
        protected SySmartElement loginWarningMessage;
        protected SySmartElement loginConnectedUsers;
        protected global::System.Web.UI.WebControls.Label username;
        protected global::System.Web.UI.WebControls.TextBox tbUserName;
        protected global::System.Web.UI.WebControls.Label password;
        protected global::System.Web.UI.WebControls.TextBox tbPassword;
        protected global::System.Web.UI.WebControls.Label language;
        protected global::System.Web.UI.WebControls.DropDownList lstLanguages;
        protected global::System.Web.UI.WebControls.CheckBox rememberMe;
        protected global::System.Web.UI.WebControls.Label loginError;
        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
