namespace Dalvato.Go.Presentation.Web.Settings {
    public partial class Archive_View {
        
        protected global::System.Web.UI.WebControls.Content Content3;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ArchiveControlListTitle;
        
        protected global::System.Web.UI.WebControls.Literal ArchiveControlTitle;
        
        protected global::System.Web.UI.WebControls.Literal ArchiveControlHistoricalDataQuickTitle;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ArchiveManageListTitle;
        
        protected global::System.Web.UI.WebControls.Literal ArchiveManageTitle;
        
        protected global::System.Web.UI.WebControls.Content Content4;
        
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuArchive SubtabMenuArchive1;
        
        protected global::System.Web.UI.WebControls.Content Content5;
        
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
