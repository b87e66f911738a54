namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Layout01
    {
        protected global::Dalvato.Go.Presentation.Web.UC.ToolBar toolBar;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LayoutListTitle;

        protected global::System.Web.UI.WebControls.Literal layoutList;

        protected global::System.Web.UI.WebControls.HiddenField layoutCurrentlySelected;

        protected global::System.Web.UI.WebControls.HiddenField deviceCurrentlySelected;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
