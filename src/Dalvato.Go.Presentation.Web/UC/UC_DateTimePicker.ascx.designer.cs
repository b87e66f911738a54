namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UC_DateTimePicker
    {
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Label year;
        protected global::System.Web.UI.WebControls.Label month;
        protected global::System.Web.UI.WebControls.Label day;
        protected global::System.Web.UI.WebControls.DropDownList yearValue;
        protected global::System.Web.UI.WebControls.DropDownList monthValue;
        protected global::System.Web.UI.WebControls.DropDownList dayValue;
        protected global::System.Web.UI.WebControls.Label lblTime;
        protected global::System.Web.UI.WebControls.Label hour;
        protected global::System.Web.UI.WebControls.Label minute;
        protected global::System.Web.UI.WebControls.DropDownList hourValue;
        protected global::System.Web.UI.WebControls.DropDownList minuteValue;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
