namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_DiscoverResult
    {
        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonReturn;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
