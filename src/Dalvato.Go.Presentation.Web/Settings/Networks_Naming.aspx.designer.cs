namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Naming
    {
        protected global::System.Web.UI.WebControls.Content Content1;
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected global::System.Web.UI.WebControls.Content Css1;
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected global::System.Web.UI.WebControls.Content topForm;
        protected global::Dalvato.Go.Presentation.Web.UC.PopupStartStop popupStartStop;
        protected global::System.Web.UI.WebControls.Content Content2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TemplateSection;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TemplateTitle;
        protected global::System.Web.UI.WebControls.Literal litTemplates;
        protected global::Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;
        protected global::System.Web.UI.WebControls.Content Content3;
        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;
        protected global::System.Web.UI.WebControls.Literal jsPlaceHolder;
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;
        protected global::System.Web.UI.WebControls.Literal literalBoxSelectTemplate;
        protected global::System.Web.UI.WebControls.Literal litCancelUpgrade;
        protected global::Dalvato.Go.Presentation.Web.UC.UpdateFileUpload uploadNaming;
        protected global::System.Web.UI.WebControls.Literal litNaming;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tdSelectTemplate;
        protected global::System.Web.UI.WebControls.Literal litTemplate;
        protected global::System.Web.UI.WebControls.DropDownList DDLTemplates;
        protected global::System.Web.UI.WebControls.Literal literalBoxSelectDevice;
        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;
        protected global::System.Web.UI.WebControls.Content Content4;
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;
        protected global::System.Web.UI.WebControls.Content Content5;
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
