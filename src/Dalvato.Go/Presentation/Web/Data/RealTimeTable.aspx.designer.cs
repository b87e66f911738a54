namespace Dalvato.Go.Presentation.Web.Data
{
    public partial class RealTimeTable
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar toolBar;
        protected global::System.Web.UI.WebControls.Label lblColumnsCount;
        protected global::System.Web.UI.WebControls.DropDownList ddlColumnsCount;
        protected global::System.Web.UI.WebControls.DropDownList dropDownListProfiles;
        protected global::System.Web.UI.WebControls.Label labelProfile;
        protected global::System.Web.UI.WebControls.Label lblControls;
        protected global::System.Web.UI.WebControls.CheckBox chkResources;
        protected global::System.Web.UI.WebControls.Image AnalogInputsImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkAnalogInputs;
        protected global::System.Web.UI.WebControls.Image DigitalInputsImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkDigitalInputs;
        protected global::System.Web.UI.WebControls.Image StatesImageUrl;
        protected global::System.Web.UI.WebControls.CheckBox chkStates;
        protected global::System.Web.UI.WebControls.Label lblSelDisplay;
        protected global::System.Web.UI.WebControls.DropDownList lstNumGrid;
        protected global::System.Web.UI.WebControls.Label lblLegenda;
        protected global::System.Web.UI.WebControls.Image compressorOn;
        protected global::System.Web.UI.WebControls.Image compressorOff;
        protected global::System.Web.UI.WebControls.Label compressor;
        protected global::System.Web.UI.WebControls.Image defrostOn;
        protected global::System.Web.UI.WebControls.Image defrostOff;
        protected global::System.Web.UI.WebControls.Label defrost;
        protected global::System.Web.UI.WebControls.Image fanOn;
        protected global::System.Web.UI.WebControls.Image fanOff;
        protected global::System.Web.UI.WebControls.Label fan;
        protected global::System.Web.UI.WebControls.Image doorOn;
        protected global::System.Web.UI.WebControls.Image doorOff;
        protected global::System.Web.UI.WebControls.Label door;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
        protected global::System.Web.UI.WebControls.Literal RealTimeTableContent;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBarFilter toolBarFilter;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Literal litJsStartupParameters;
    }
}
