/*
 * Shows the progress of an offline network discovery and decides on each request whether a scan is
 * still running. Page_Load reads a session flag; while it is true the page adds a ten-second meta
 * refresh, fills its messages from the supervisor's last discoverer and emits empty startup data.
 * Once the flag is false or absent, it shows a not-in-progress message and emits startup data
 * pointing at the result page. The startup data is JSON written into an inline script as a global
 * startUpData variable for client script to read.
 */
using System;
using System.Globalization;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Offline_DiscoverProgress : WebPage
    {
        protected Content Script1;
        protected Content Content2;
        protected Content Content1;
        protected Label LabelWaitMessage;
        protected LinkButton LinkButtonCancel;
        protected Content Content3;
        protected Literal LiteralJsStartupData;
        protected GeneralMessage GeneralMessage1;
        protected GeneralMessage GeneralMessage2;
        protected Literal literalReport;
        protected Content Content5;
        protected PageTitle PageTitle1;

        private OfflineNetworksManager _offlineNetworksManager = null;

        /// <summary>
        /// Static, so one serializer is shared by every request of this page.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

       
        #region protected fields

        /// <summary>
        /// Runs before Page_Load, so the manager is set and the menu hidden before any load logic.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            _offlineNetworksManager = OfflineNetworksManager.Instance;

            // Disattivo il menu di navigazione principale
            Master.Controls["MenuGeneralArea"].Visible = false;

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Called before the branch, so the wait text and cancel label are set whether or not a
            // scan is running.
            SetLabels();
            
            // uso il viewstate solo su refresh
            EnableViewState = false;

            // lancio la pagina se la vecchia sessione è morta (es: un utente
            // che si logga, cingicia discover ma poi chiude il browser prima della fine).
            bool scanInProgress = true;
            // A missing key counts as no scan. A present value is unboxed with a bool cast.
            object sessionKey = Session["ScanInProgressOfflineNetwork"];

            if (sessionKey != null)
                scanInProgress = (bool)Session["ScanInProgressOfflineNetwork"];
            else
                scanInProgress = false;

            if (!scanInProgress)
            {
                GeneralMessage1.Text = Translate((short)841); // Search not in progress.
                GeneralMessage2.Text = "";
                literalReport.TextUnsanitized = "";
                literalReport.Visible = false;

                // The result URL goes into popupUrl, while pageUrl stays null.
                setJsStartupData(null, "/Settings/Networks_Offline_DiscoverResult.aspx"); // redirect verso pagina report
            }
            else
            {
                // Each refresh re-requests the page and repeats Page_Load. When the flag turns
                // false, the branch above emits the result URL.
                addPageRefresh();
                showProgressData();
                setJsStartupData(null, null);
            }
        }

        private void addPageRefresh()
        {
            HtmlMeta meta = new HtmlMeta();
            meta.HttpEquiv = "refresh";
            meta.Content = "10"; // 10 secondi di refresh
            Header.Controls.Add(meta);
        }

        private void showProgressData()
        {
            string commonTranslation;

            // The reserved-address notice shows only when the last discovery range covers the
            // supervisor's own address. The format fills {0} with the supervisor id and {1} with
            // the product name.
            if (TheSupervisor.Instance.LastDiscoverer.IncludesSupervisorAddress)
            {
                var translationEntry = DictionaryConstants.ADDRESS_X_IS_RESERVED_FOR_Y_AND_WONT_BE_SCANNED;
                commonTranslation = translationEntry[CultureInfo];

                GeneralMessage2.Text = string.Format(commonTranslation, DeviceId.SupervisorId, "TelevisGo");
                GeneralMessage2.Type = GeneralMessageType.Info;
                GeneralMessage2.Visible = true;
            }
            else
            {
                GeneralMessage2.Visible = false;
            }

            GeneralMessage1.Text = DictionaryConstants.DISCOVERING_INTERFACES[CultureInfo];
            GeneralMessage1.Type = GeneralMessageType.InProgress;
            // Assigned unsanitized, so the helper's output is rendered as raw HTML.
            literalReport.TextUnsanitized = DiscoveryFeedbackHelper.GetProgress(CultureInfo, 2);
            literalReport.Visible = true;

            // Runs on every refresh, so progress is traced once per reload.
            TheSupervisor.Instance.LastDiscoverer.TraceProgress();
        }

        private void setJsStartupData(string pageToRedirectAfterLoad, string popupToRedirectAfterLoad)
        {
            // The anonymous type fixes the JSON keys. For example, setJsStartupData(null, "/x")
            // produces {"popupUrl":"/x","pageUrl":null}.
            var startupObject = new { popupUrl = popupToRedirectAfterLoad, pageUrl = pageToRedirectAfterLoad };
            var jsobject = JsSerializer.Serialize(startupObject);
            LiteralJsStartupData.TextUnsanitized = "<script> var startUpData = " + jsobject + ";</script>";
        }

        #endregion

        #region unused protected methods - called by WebPage

        /// <inheritdoc />
        protected override void SetImages() {}

        /// <inheritdoc />
        protected override void SetLabels()
        {
            // Translated through a numeric dictionary entry, while the cancel label uses a named
            // constant.
            LabelWaitMessage.Text = Translate((short)1177); // Discover in progress. \r\n\r\n    This procedure could take a while, please wait...
            LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);
        }

        /// <inheritdoc />
        protected override void SetTitle() {}

        #endregion

        protected void ilbClose_Click(object sender, EventArgs e) { }
    }
}
