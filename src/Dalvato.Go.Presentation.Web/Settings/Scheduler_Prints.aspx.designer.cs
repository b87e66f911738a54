namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Scheduler_Prints
    {
        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::System.Web.UI.WebControls.Literal litLoadingInProgress;

        protected global::System.Web.UI.WebControls.Literal literalBoxTitle;

        protected global::System.Web.UI.WebControls.Literal litHeaderSchedulerPrints;

        protected global::System.Web.UI.WebControls.Literal litSchedulerPrints;

        protected global::System.Web.UI.WebControls.Content Content4;

        protected global::Dalvato.Go.Presentation.Web.UC.SubtabMenuScheduler SubtabMenuScheduler1;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
