namespace Dalvato.Go.Presentation.Web.Settings {
    public partial class FilterPreview {
        
        protected global::System.Web.UI.WebControls.Content Content1;
        
        protected global::System.Web.UI.WebControls.Content Content3;
        
        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;
        
        protected global::System.Web.UI.WebControls.Content Content5;
        
        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
