/*
 * Code-behind for a popup page that fills a template drop-down from the database on first load. On
 * a download click it reads three file values from session state and writes a startup script into
 * a literal control, opening either an error window or an external-download modal window. The
 * close handler empties that literal.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using TVS.Go.Presentation.Web;
using System.Web.Services;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Utility.Logging;
using System.ServiceModel.Channels;
using System.Xml.XPath;
using System.Data.Sql;
using System.Data.SqlClient;
using Dalvato.Go.DTO.Automation;
using Dalvato.Go.Frontend.Web.UserControls.GenericComponents;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical_PopupImportExportSnapshot : Page
    {
        #region internal used class

        #endregion

        #region member
        #endregion

        #region Constants
        #endregion

        #region Properties

        #endregion

        # region Protected Properties

        #endregion

        #region Callback

        #endregion

        #region Start

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is filled only on the first request because items are appended rather than
            // replaced, so refilling on postbacks would add duplicates.
            if (!this.IsPostBack)
            {
               LoadTemplateListFromDB();
            }
        }

        #endregion

        #region Events
        #endregion

        #region Public methods
        #endregion

        #region Private methods

        private void LoadTemplateListFromDB()
        {
            List<Template> templates = new List<Template>();
            templates = DBProvider.GetTemplates();

            foreach (Template SplitTemplate in templates)
            {
                // Each entry shows the template name and carries its id, converted to a string, as
                // the item value.
                DDLTemplates.Items.Add(new System.Web.UI.WebControls.ListItem(SplitTemplate.template_name, SplitTemplate.template_id.ToString()));
            }
        }

        protected void LinkButtonDownloadSnapshotFile_Click(object sender, EventArgs e)
        {
            string XmldownloadFileRoute = Session[DownloadFileRouteKey] as string;
            string XmlFilename = Session[DownloadFilenameKey] as string;
            string SchemadownloadFileRoute = Session[SchemaFileRouteKey] as string;

            Dalvato.Go.Presentation.Web.WorkingAreaExt wa = this.Master as Dalvato.Go.Presentation.Web.WorkingAreaExt;
            // Nothing is changed when the master page is not a WorkingAreaExt.
            if (wa == null)
                return;

            // Any script from an earlier request is cleared before a new one is chosen.
            LiteralJsStartupData.Text = "";

            // If any one of the three session values is missing or empty, the localized error
            // window opens instead of the download.
            if (String.IsNullOrEmpty(XmlFilename) || String.IsNullOrEmpty(XmldownloadFileRoute) || String.IsNullOrEmpty(SchemadownloadFileRoute))
            {
                string error = Dalvato.Utility.Localization.Translator.Translate("STR_ONSITESNAPSHOT_ERROR_FILE_NOT_AVAILABLE");

                LiteralJsStartupData.Text = "javascript:openModalWindowOnLoad(WINDOW_MODAL_ERROR,'" + Server.UrlEncode(error) + "');";

                return;
            }

            string[] snapshotFileParameters = { XmlFilename, XmldownloadFileRoute, SchemadownloadFileRoute };
            // The file name, route and schema route are joined with commas in that order and
            // URL-encoded as a single script argument.
            LiteralJsStartupData.Text = "javascript:openModalWindowOnLoad(WINDOW_MODAL_DOWNLOAD_EXTERNAL_FILE,'" + Server.UrlEncode(String.Join(",", snapshotFileParameters)) + "');";
        }

        protected void LinkButtonDownloadOfflineNetwork_Click(object sender, EventArgs e)
        {
        }

        #endregion

        protected void ilbClose_Click(object sender, EventArgs e)
        {
            LiteralJsStartupData.Text = "";
        }
    }
}
