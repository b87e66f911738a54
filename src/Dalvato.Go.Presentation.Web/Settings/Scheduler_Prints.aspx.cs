using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System.IO;
using Dalvato.Go.Common;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Lists the PDF prints produced by the scheduler and lets the user open them
    /// </summary>
    public partial class Scheduler_Prints : WebPage
    {
        #region Variables/Enum/Const

        /// <summary>
        /// PDF files
        /// </summary>
        private const string SearchPattern = "*.pdf";

        /// <summary>
        /// The path scheduler reports dir
        /// </summary>
        private readonly string _pathSchedulerPrintsDir = Paths.ReportFolder;

        /// <summary>
        /// The view scheduler prints
        /// </summary>
        private const string ViewSchedulerPrints = "ViewSchedulerPrints";

        /// <summary>
        /// Returns the Business Function Id
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return BusinessFunctionConstants.NO_BUSINESS_FUNCTION; }
        }

        #endregion

        /// <summary>
        /// Manage scheduler prints slot
        /// </summary>
        private void ManageSchedulerPrintsSlot()
        {
            // Rows use the "User" prefix to build element ids such as spnUserName0 and
            // btnUserExecute0.
            ManageSlot4SchedulerPrints(_pathSchedulerPrintsDir, litSchedulerPrints, "User", ViewSchedulerPrints);
        }

        /// <summary>
        /// Manages the slot.
        /// </summary>
        /// <param name="fileList">The file list.</param>
        /// <param name="literal">The literal.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="viewAction">The view action.</param>
        private void ManageSlot(FileInfo[] fileList, Literal literal, string prefix, string viewAction)
        {
            var i = 0;
            var sb = new StringBuilder();

            foreach (var f in fileList)
            {
                var fontAttributes = string.Empty;
                // Files reaching here are already non-empty, so in practice every entry is shown
                // bold.
                if (f.Length > 0)
                    fontAttributes = "style=\"font-weight:bold;\"";
                // Name, size and creation time are encoded before being placed in markup, e.g.
                // "[a.pdf] - [2048 Bytes] - [date]".
                var fileInfo = HttpUtility.HtmlEncode(string.Format("[{0}] - [{1} Bytes] - [{2}]", f.Name, f.Length, f.CreationTime));

                sb.Append("<tr><td colpspan=\"1\"></td>");
                sb.Append("<td class=\"inputfile\">" + string.Format("<acronym title=\"\"><span {0} id=\"spn{1}Name{2}\" name=\"spn{3}Name{4}\">{5}</span></acronym></td>",
                    fontAttributes, prefix, i, prefix, i, fileInfo));
                // The button reloads this page with the row index as the query value, which
                // Page_Load passes to ManageView.
                sb.Append("<td>" + string.Format("<input type=\"button\" id=\"btn{0}Execute{1}\" name=\"btn{2}Execute{3}\" onClick=\"javascript: window.location='Scheduler_Prints.aspx?{4}={5}'\" value=\"{6}\"></button></td>",
                    prefix, i, prefix, i, viewAction, i, Translate(DictionaryConstants.OPEN)));
                sb.Append("</tr>");

                i++;
            }

            literal.Text = sb.ToString();
        }

        /// <summary>
        /// Manage slot related to a particular category of management files
        /// </summary>
        /// <param name="targetFolderPath">Target folder path</param>
        /// <param name="literal">Slot container</param>
        /// <param name="prefix">Prefix</param>
        /// <param name="viewAction">View action label</param>
        private void ManageSlot4SchedulerPrints(string targetFolderPath, Literal literal, string prefix, string viewAction)
        {
            ManageSlot(LoadFileList4SchedulerPrints(targetFolderPath), literal, prefix, viewAction);
        }

        /// <summary>
        /// Manages the view.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        /// <param name="fileList">The file list.</param>
        private void ManageView(string queryString, FileInfo[] fileList)
        {
            UInt16 index;
            // The index is the row position rendered by ManageSlot, so it is only meaningful
            // against a list loaded with the same filter and newest-first order. UInt16 parsing
            // rejects negatives and non-numbers, and the length check rejects indexes past the
            // end, so either case silently renders nothing.
            if (!UInt16.TryParse(Request.QueryString[queryString], out index) || index >= fileList.Length)
                return;

            var fileInfo = fileList[index];
            // The file can vanish between listing and opening, so existence is checked again
            // before reading.
            if (!fileInfo.Exists)
                return;

            try
            {
                using (var fs = new FileStream(fileInfo.FullName, FileMode.Open))
                {
                    using (var binaryReader = new BinaryReader(fs))
                    {
                        // The whole file is read into memory in one call; the cast limits a single
                        // read to Int32 range.
                        var fileBinaryData = binaryReader.ReadBytes((Int32)(fs.Length));
                        Helpers.ImportExportHelper.ExportToPdf(fileBinaryData, fileInfo.Name, Context);
                        binaryReader.Close();
                    }
                    fs.Close();
                }

                Tracer.Trace(TraceLevel.Always.Scope(TraceScopes.Web),
                    "Scheduler_Prints page. Export file at: " + fileInfo.FullName);
            }
            catch (Exception ex)
            {
                // Any read or export failure is only traced, so the page still renders its list
                // afterwards.
                Tracer.Trace(TraceLevel.Errors, this, "Error export file at: " + fileInfo.FullName, ex);
            }
            finally
            {
                // Runs whether or not the export succeeded, clearing the view request for the
                // remainder of this page cycle.
                Request.QueryString[queryString] = null;
            }
        }

        /// <summary>
        /// Reads file list in the specified folder
        /// </summary>
        /// <param name="folderPath">Folder path of files to load</param>
        private static FileInfo[] LoadFileList4SchedulerPrints(string folderPath)
        {
            // The report folder is created on first visit so GetFiles does not throw on a missing
            // directory.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            var loadedfileList =
                new DirectoryInfo(folderPath).GetFiles(SearchPattern);

            // Empty files are dropped and the rest ordered newest first; the row indexes shown on
            // the page and the indexes accepted by ManageView both depend on this exact order.
            var dispensablefileList = from f in loadedfileList
                where f.Length > 0
                orderby f.CreationTime descending
                select f;

            return dispensablefileList.ToArray();
        }

        /// <summary>
        /// On Page Load
        /// </summary>
        /// <param name="sender">The source of the event.</param> 
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetImages();

            // The requested file is exported before the list is rendered, and the list is loaded
            // afresh here so the index matches the rendered order.
            if (Request.QueryString[ViewSchedulerPrints] != null)
                ManageView(ViewSchedulerPrints, LoadFileList4SchedulerPrints(_pathSchedulerPrintsDir));

            // Read and display existing prints
            ManageSchedulerPrintsSlot();
        }

        ///<summary>
        /// Sets the images.
        ///</summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            literalBoxTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PRINT));            
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.PRINT));
        }
    }
}
