namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_DiscoverStart
    {
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
