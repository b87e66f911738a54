namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline
    {
        protected global::System.Web.UI.WebControls.Content Script1;
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame popupGenericFrame;
        protected global::System.Web.UI.WebControls.Content Content2;
        protected global::System.Web.UI.WebControls.Label LabelOfflineSite;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListOfflineSiteSelection;
        protected global::System.Web.UI.WebControls.LinkButton ButtonManageOfflineSite;
        protected global::System.Web.UI.WebControls.Label LabelApplicationTemplateHeader;
        protected global::System.Web.UI.WebControls.LinkButton ButtonTemplateImportExport;
        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::Dalvato.Go.Presentation.Web.UC.LiteralPageJsonStartupData LiteralJsStartupData;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
