namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class UC_MessageControl
    {
        protected global::System.Web.UI.WebControls.Panel boxCustomMessage;
        protected global::System.Web.UI.WebControls.Literal lblTitle;
        protected global::System.Web.UI.WebControls.Literal lblSubtitle;
        protected global::System.Web.UI.WebControls.Literal lblDet1;
        protected global::System.Web.UI.WebControls.Literal lblDet2;
        protected global::System.Web.UI.WebControls.Literal lblDet3;
    }
}
