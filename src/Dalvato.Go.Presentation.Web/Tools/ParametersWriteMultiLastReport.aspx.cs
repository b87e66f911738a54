using System;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;


namespace Dalvato.Go.Presentation.Web.Tools
{
    /// <summary>
    /// Classe per la visualizzazione del rapporto di scrittura in multiscrittura
    /// </summary>
    public partial class ParametersWriteMultiLastReport02 : WebPage
    {
        #region Constants

        /// <summary>
        /// Key for category id in query string.
        /// </summary>
        private const string QueryFilterOnAlarmCategoryId = "categoryID";
        /// <summary>
        /// Key for scheduled action id in query string.
        /// </summary>
        private const string QueryFilterOnScheduledActionId = "scheduledActionID";

        #endregion

        #region UI Updates

        /// <summary>
        /// The page does not depend on session; it always shows whatever the last multi-write
        /// report file holds.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            EnableViewState = false;

            SetLabels();
            RenderPrintButton();
            RenderTable();
        }

        /// <summary>
        /// Compose link and produce it as Literal
        /// </summary>
        private void RenderPrintButton()
        {
            litPrintButton.Text = string.Format("<a href=\"javascript:void(window.print());\" class=\"watPrint\">{0}</a>", Translate(DictionaryConstants.PRINT));
        }

        private void RenderTable()
        {
            // The file content is inserted as HTML exactly as stored; when the file does not exist
            // the table area stays empty.
            if (File.Exists(Paths.LastMultiWriteReportFilePath))
                litTable.Text = File.ReadAllText(Paths.LastMultiWriteReportFilePath);
        }

        #endregion

        #region WebPage overriden methods

        #region Control state
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }
        #endregion

        protected override void SetTitle()
        {
        }

        #endregion
    }
}
