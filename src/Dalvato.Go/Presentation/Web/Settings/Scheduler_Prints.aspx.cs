/*
 * Lists the scheduler's print files and streams a selected one to the browser as a PDF download.
 * Page_Load fetches the file list from the backend on every request. When the query string names a
 * slot, it looks up that slot's file name, fetches the raw bytes and writes them as an attachment.
 * It then ends the response, so the page itself is not rendered. Otherwise ManageSlot builds one
 * HTML table row per file, with an Open button that reloads this page with the row's index in the
 * query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.ModuleInfo;
using Dalvato.Go.Presentation.Web.UC;
using RestSharp;
using System.Web;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Scheduler_Prints : WebPage
    {
        protected Literal javaScriptPlaceHolder;
        protected GeneralMessage GeneralMessage1;
        protected Literal litLoadingInProgress;
        protected Literal literalBoxTitle;
        protected Literal litHeaderSchedulerPrints;
        protected Literal litSchedulerPrints;
        protected SubtabMenuScheduler SubtabMenuScheduler1;
        protected PageTitle PageTitle1;

        protected override int BusinessFunctionId
        {
            get { return 0; }
        }

        /// <summary>
        /// Query string key, read in Page_Load and written into each row's Open link.
        /// </summary>
        private const string ViewSchedulerPrints = "ViewSchedulerPrints";

        protected void Page_Load(object sender, EventArgs e)
        {
            var dto = Get<Dto<List<PrintFileInfoDto>>>("settings-scheduler", "prints");
            var respDto = dto.Data;
            var schedulerPrints = respDto.Result;

            if (Request.QueryString[ViewSchedulerPrints] != null)
            {
                // A non-numeric value, or one outside 0–65535, makes Convert.ToUInt16 throw.
                var slotToView = Convert.ToUInt16(Request.QueryString[ViewSchedulerPrints]);
                // Uses a fixed fallback name when no entry has a matching SlotIndexZeroBased.
                var fileName = schedulerPrints.FirstOrDefault(x => x.SlotIndexZeroBased == slotToView)?.Name ?? "FileName.pdf";
                var fileResponse = RawRequest<string>("settings-scheduler", "prints", false, null, slotToView.ToString());

                Context.Response.Clear();
                Context.Response.AddHeader("content-disposition", string.Format("attachment;filename=\"{0}\"", fileName));
                Context.Response.Cache?.SetCacheability(HttpCacheability.Public);
                Context.Response.ContentType = "application/pdf";
                Context.Response.BinaryWrite(fileResponse.RawBytes);
                // Ends the request here, so the HTML of the list is not appended after the PDF
                // bytes.
                Context.Response.End();
            }

            ManageSlot(schedulerPrints, litSchedulerPrints, "User", ViewSchedulerPrints);

            SetLabels();
            SetImages();
        }

        private void ManageSlot(List<PrintFileInfoDto> fileList, Literal literal, string prefix, string viewAction)
        {
            // Position of the row in the list. It is used in the element ids and as the slot value
            // in the Open link, so the third row links to "?ViewSchedulerPrints=2".
            var count = 0;

            literal.Text = string.Empty;

            var strBuilder = new StringBuilder();

            foreach (var printFileInfoDto in fileList)
            {
                var className = string.Empty;

                // Files with a non-zero length are shown in bold.
                if (printFileInfoDto.Length > 0)
                {
                    className = "style=\"font-weight:bold;\"";
                }

                // Encoded because the text goes straight into the HTML of the literal.
                var text = HttpUtility.HtmlEncode(printFileInfoDto.FileInfoToDisplay);
                var toolbarText = string.Empty;

                strBuilder.Append("<tr><td colpspan=\"1\"></td>");
                strBuilder.AppendFormat("<td class=\"inputfile\"><acronym title=\"{2}\"><span {3} id=\"spn{4}Name{0}\" name=\"spn{4}Name{0}\">{1}</span></acronym></td>", count, text, toolbarText, className, prefix);
                // The button navigates back to this page with viewAction set to the row index,
                // which triggers the download branch in Page_Load.
                strBuilder.AppendFormat("<td><input type=\"button\" id=\"btn{3}Execute{1}\" name=\"btn{3}Execute{1}\" onClick=\"javascript: window.location='Scheduler_Prints.aspx?{0}={1}'\" value=\"{2}\"></button></td>", viewAction, count, Translate(DictionaryConstants.OPEN), prefix);
                strBuilder.Append("</tr>");

                count++;
            }

            literal.Text = strBuilder.ToString();
        }

        protected override void SetImages()
        {
            //Add any images that need to be set to the appropriate control here
        }

        protected override void SetLabels()
        {
            // Manage lables
            this.literalBoxTitle.Text = Translate(DictionaryConstants.PRINT);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.PRINT));
        }

        public override string RouteId
        {
            get
            {
                return "scheduler-settings";
            }
        }
    }
}
