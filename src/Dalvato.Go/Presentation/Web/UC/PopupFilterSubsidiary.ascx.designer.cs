namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupFilterSubsidiary
    {
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage warningParametersMessage;
        protected global::System.Web.UI.WebControls.DropDownList dropDownListCultures;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl headerFiltersSub;
        protected global::System.Web.UI.WebControls.Literal javascriptArrays;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnPopUpFiltersCloseSub;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnPopUpFiltersSaveSub;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnPopUpFiltersExitSub;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnPopUpFiltersCopyFromDefaultSub;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnPopUpFiltersCopyFromDeviceSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_analogSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_digitalSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_statusSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_alarmSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_parameterSub;
        protected global::System.Web.UI.WebControls.Literal resource_selector_type_commandSub;
    }
}
