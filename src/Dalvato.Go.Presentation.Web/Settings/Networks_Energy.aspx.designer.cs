namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Energy
    {
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::System.Web.UI.WebControls.Literal jsDateTimePickerDictionaries;
        protected global::System.Web.UI.WebControls.Literal jsTimeSpanPicker;
        protected global::System.Web.UI.WebControls.Label lblColumnsCount;
        protected global::System.Web.UI.WebControls.DropDownList ddlColumnsCount;
        protected global::System.Web.UI.WebControls.Label lblControls;
        protected global::System.Web.UI.WebControls.Image AnalogInputsImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkAnalogInputs;
        protected global::System.Web.UI.WebControls.Image DigitalInputsImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkDigitalInputs;
        protected global::System.Web.UI.WebControls.Image StatesImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkStates;
        protected global::System.Web.UI.WebControls.Image AlarmsImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkAlarms;
        protected global::System.Web.UI.WebControls.Content Content2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl horizontalToolbar;
        protected global::System.Web.UI.WebControls.Label labelRegistrationInterval;
        protected global::System.Web.UI.WebControls.TextBox textBoxRegistrationInterval;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::System.Web.UI.WebControls.Literal tableContent;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
