namespace Dalvato.Go.Presentation.Web.Settings {
    public partial class Archive_Manage {
        
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        
        protected global::System.Web.UI.WebControls.Literal modalPopupCSSLink;
        
        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl listTitle;
        
        protected global::System.Web.UI.WebControls.Literal litListContent;
        
        protected global::Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector GenericClientServerConnector1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl detailTitle;
        
        protected global::System.Web.UI.WebControls.Literal litDetailContent;
        
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuArchive SubtabMenuArchive1;
        
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
