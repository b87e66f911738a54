/*
 * Shows the last multi-device parameter write report. The body of the backend's last-write-report
 * response goes as-is into the table literal, next to a print link.
 */
using RestSharp;
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class ParametersWriteMultiLastReport02 : WebPage
    {
        public override string RouteId => "no-route";

        private const string QueryFilterOnAlarmCategoryId = "categoryID";
        private const string QueryFilterOnScheduledActionId = "scheduledActionID";

        protected Literal litPageTitle;
        protected Literal litPrintButton;
        protected Literal litTable;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.EnableViewState = false;

            SetLabels();
            RenderPrintButton();
            RenderTable();
        }

        protected override void SetImages()
        {

        }

        protected override void SetLabels()
        {

        }

        protected override void SetTitle()
        {
            // Title comes from the dictionary entry indexed by the page culture.
            Title = DictionaryConstants.VIEW_LAST_REPORT[CultureInfo];
        }

        void RenderPrintButton()
        {
            litPrintButton.Text = $"<a href=\"javascript:void(window.print());\" class=\"watPrint\">{Translate(DictionaryConstants.PRINT)}</a>";
        }

        void RenderTable()
        {
            // Content is the raw response body, so any markup the backend sends is rendered
            // unchanged.
            var viewResult = RawRequest<string>("tools-parameters", "devices", false, null, "multi", "last-write-report", null);

            litTable.Text = viewResult.Content;
        }
    }
}
