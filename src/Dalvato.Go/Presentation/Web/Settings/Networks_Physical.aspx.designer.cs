namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical
    {
        protected Networks_Physical_UcToolbar ToolBar1;

        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;

        protected global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame popupGenericFrame;

        protected global::System.Web.UI.WebControls.Label LabelApplicationTemplateHeader;

        protected global::System.Web.UI.WebControls.LinkButton ButtonTemplateImportExport;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
