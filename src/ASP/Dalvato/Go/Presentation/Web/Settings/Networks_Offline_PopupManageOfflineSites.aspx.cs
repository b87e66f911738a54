/*
 * Code-behind for a popup that manages offline sites: creating one, renaming one, deleting several
 * and downloading an archive of their templates. Each postback handler reads an
 * "index:description" string posted under the clicked link button's PostBackUniqueId, parses it
 * into indices and text, and passes them to ModernTemplateFacade. After a create or delete, the
 * handler hides the page's input and h5 elements through injected script and reloads the page. The
 * download handler instead writes the zip archive straight into the HTTP response and completes
 * the request early. Exceptions raised inside the handlers' try blocks go to
 * HandleAndShowException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessLogic.Exceptions;
using Dalvato.Go.BusinessLogic.Interfaces.Core;
using Dalvato.Go.BusinessLogic.Interfaces.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Attributes;
using Dalvato.Go.Common.Constants;
using Dalvato.Go.Common.Extensions;
using Dalvato.Go.Common.IO;
using Dalvato.Go.Common.IoC;
using Dalvato.Go.Frontend.Resources;
using Dalvato.Go.Frontend.Workarea;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.UC.Common;
using Dalvato.Go.Presentation.Web.UC.Grids;
using Dalvato.Go.Presentation.Web.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dalvato.Go.Presentation.Web.UC.Common.Navigation;
using Dalvato.Go.BusinessLogic.ModernTemplate;
using Dalvato.Go.Common.ExceptionDictionary;
using Dalvato.Go.Frontend.Resources.Utility;
using Dalvato.Go.Presentation.Web.Graphic;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupManageOfflineSites : PageBase
    {
        #region Override methods

        protected override void DefineSecurityInformation()
        {
            // Access checks for this page use the security manager registered under the
            // "GO.Settings.Networks" name.
            this.SecurityManager = NamedInstanceFactory.get<ISecurityManager>("GO.Settings.Networks");
        }

        protected override void InitializePage(bool isPostBack)
        {
            base.InitializePage(false); // NON-POSTBACK INITIALGIZATION LOGIC

            if (!this.IsPostBack)
            {
                // Inputs and h5 headings are made visible only on the first request; the create,
                // delete and download handlers later hide them.
                setDataControlsVisibility(true); // will be shown on client side
            }
        }

        #endregion // Override methods

        #region Private methods

        #region Utitlity

        /// <summary>
        /// Builds the JSON for the client script: one entry per site from RetrieveListOfSites, in
        /// the facade's order, holding its OfflineSiteIndex and OfflineSiteName, plus the
        /// translated text for the delete confirmation.
        /// </summary>
        private string defineJavaScriptStartupData()
        {
            StartupData startupData = new StartupData();

            List<StartupData.SiteData> sites = new List<StartupData.SiteData>();
            var coll = ModernTemplateFacade.RetrieveListOfSites();
            for (int i = 0; i < coll.Count; ++i)
            {
                StartupData.SiteData site = new StartupData.SiteData();
                site.OfflineSiteIndex = coll[i].OfflineSiteIndex;
                site.OfflineSiteName = coll[i].OfflineSiteName;
                sites.Add(site); 
            }  
 
            startupData.sites = sites;
            startupData.deleteConfirmMessage = Translations.Controls.JSAction.OfflineSiteManagementDeleteConfirmMessage;

            string data = JsonManipulationHelper.JsonSerializeWithoutInternalsWrappers(startupData);
            return data;
        }

        #endregion // Utitlity

        #endregion // Private methods

        #region Protected methods

        protected void LinkButtonSaveNewSite_Click(object sender, EventArgs e)
        {
            // decode the unique data
            int index = -1;
            string postedData = TextBoxNewOfflineSiteName.Text;

            try
            {
                // SaveSite receives -1 here with the textbox text, while the descriptions handler
                // passes a parsed row index to update an existing row.
                ModernTemplateFacade.SaveSite(index, postedData);

                setDataControlsVisibility(false);
                // The reload makes the list show the new site; the controls are hidden first so
                // they stay hidden until the page comes back.
                WebUtility.ExecuteJavaScript(this, "location.reload();");
            }
            catch (Exception ex)
            {
                HandleAndShowException(ex);
            }
        }

        protected void LinkButtonSaveDescriptions_Click(object sender, EventArgs e)
        {
                // decode the unique data
                int index = -1;
                // The value must be exactly one "index:description" pair, for example "3:Main
                // office", which yields index 3 and description "Main office".
                string postedDataAllDescriptions = Request.Form[LinkButtonSaveDescriptions.PostBackUniqueId];
                // split in id:description parts
                string[] singleDataIndexAndDescription = postedDataAllDescriptions.Split(':');
                // A description that itself contains ':' splits into more than two parts, so
                // nothing is saved and no message is shown.
                if (singleDataIndexAndDescription.Length == 2)
                {
                    // This throw happens outside the try block below, so it is not passed to
                    // HandleAndShowException.
                    if (!Int32.TryParse(singleDataIndexAndDescription[0], out index))
                        throw new BusinessLogicException(BusinessLogicException.BCL01); // GO-BCL01: Internal Exception (expected a valid integer index) 

                    string description = singleDataIndexAndDescription[1];

                    try
                    {
                        ModernTemplateFacade.SaveSite(index, description);  // update by index of a row on Offline Site Table
                    }
                    catch (Exception ex)
                    {
                        HandleAndShowException(ex);
                    }
                }
        }

        protected void LinkButtonDownloadFile_Click(object sender, EventArgs e)
        {
            try
            {
                // decode the unique data
                string postedDataAllIndexAndDescription = Request.Form[LinkButtonDownloadFile.PostBackUniqueId];
                // split in id:description,id:description,id:description,id:description
                string[] singleDataIndexAndDescriptionList = postedDataAllIndexAndDescription.Split(',');

                // Each comma-separated entry must be "index:description", e.g. "1:North,2:South"
                // becomes (1,"North") and (2,"South"); a comma or colon inside a description
                // breaks the pairing.
                List<Common.Tuple<int, string>>  listOfIdAndDescription = new List<Common.Tuple<int, string>>();


                foreach (string singleItem in singleDataIndexAndDescriptionList)
                {
                    //split in id:description
                    string[] singleItemSplited = singleItem.Split(':');
                    // Malformed entries such as "7" or "x:North" are skipped without error, so the
                    // archive may hold fewer items than were selected.
                    if (singleItemSplited.Length !=2)
                        continue;

                    int index;
                    string description;

                    if (!Int32.TryParse(singleItemSplited[0], out index))
                        continue;

                    description = singleItemSplited[1];
                    var itemToDownload = new Common.Tuple<int, string>(index, description);
                    listOfIdAndDescription.Add(itemToDownload);
                }

                // Create a memory stream to build an archive and give the ouput to the download handler http response
                // Ref2 https://stackoverflow.com/questions/11690926/read-a-zip-file-contained-in-a-dll-with-satellite-assemblies

                // create in memory archive output
                MemoryStream outputArchiveMemoryStream = ModernTemplateFacade.DownloadTemplatesArchive(listOfIdAndDescription);
                // Read copies from the current position, so the stream is rewound first; if it
                // were left at the end, the loop below would copy nothing.
                outputArchiveMemoryStream.Seek(0, SeekOrigin.Begin);   // next operation are write<->read<-write...

                // prepare file response
                HttpResponse response = HttpContext.Current.Response;
                response.Clear();
                response.ClearHeaders();
                // The file name takes the form "<ConfigOfflineSiteZip>_yyyy-MM-dd_HH-mm-ss.zip"
                // and uses the server's local time. Hyphens replace colons in the time so the name
                // is valid.
                string outputFileNameFormatting = ModernTemplateFacade.ConfigOfflineSiteZip + "_{0}_{1}.zip";
                DateTime timestampNow = DateTime.Now;
                string outputFileName = String.Format(outputFileNameFormatting, timestampNow.ToString("yyyy-MM-dd"), timestampNow.ToString("HH-mm-ss"));
                response.AppendHeader("Content-Disposition", "attachment; filename=\"" + outputFileName + "\"");
                // The invariant culture keeps the length a plain digit string with no
                // culture-specific formatting.
                response.AppendHeader("Content-Length", outputArchiveMemoryStream.Length.ToString(CultureInfo.InvariantCulture));
                // The response is cleared first, so these headers and the archive bytes are the
                // only content sent.
                response.ContentType = "application/force-download";

                // use a buffer to avoid memory overhead verflow
                var buffer = new byte[4096];
                // Copies the archive in 4096-byte chunks until Read returns 0 at the end of the
                // stream.
                while (true)
                {
                    int read = outputArchiveMemoryStream.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                        break;
                    response.OutputStream.Write(buffer, 0, read);
                }

                // the header canno be modified, we must disable client/server popup refresh on client side (see .ajx)
                setDataControlsVisibility(false);

                // CompleteRequest ends the pipeline without the thread abort that Response.End
                // raises. Page rendering is not stopped by it, so further output is suppressed.
                response.Flush();
                // Without this, the page's rendered markup would be appended to the zip body after
                // the handler returns.
                response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest(); // Response.End(); would cause a ThreadException on Webdev
            }
            catch (Exception ex)
            {
                HandleAndShowException(ex);
            }
        }

        protected void LinkButtonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // decode the unique data
                string postedDataAllDeletionIndexAndDescription = Request.Form[LinkButtonDelete.PostBackUniqueId];
                // split in id:description,id:description,id:description,id:description
                string[] singleDataIndexAndDescriptionList = postedDataAllDeletionIndexAndDescription.Split(',');
                // Each well-formed entry is deleted on its own; only the index is used, and the
                // description part is ignored.
                foreach (string singleItem in singleDataIndexAndDescriptionList)
                {
                    //split in id:description
                    string[] singleItemSplited = singleItem.Split(':');
                    if (singleItemSplited.Length != 2)
                        continue;
                    int index;
                    if (!Int32.TryParse(singleItemSplited[0], out index))
                        continue;

                    // If a deletion throws, the loop stops at that entry, so the remaining entries
                    // and the page reload are skipped.
                    ModernTemplateFacade.DeleteSite(index);
                }

                // the sites has changed, we must disable client/server popup refresh on client side (see .ajx)
                setDataControlsVisibility(false);
                WebUtility.ExecuteJavaScript(this, "location.reload();");
            }
            catch (Exception ex)
            {
                HandleAndShowException(ex);
            }
        }

        /// <summary>
        /// The close button only clears the parent popup's busy state through DeviceFacade. Closing
        /// itself is left to the client.
        /// </summary>
        protected void ilbClose_Click(object sender, EventArgs e)
        {
            // this applies to the model popup parent not to this one, client will disable the spinner assuring closing...
            DeviceFacade.SetServerPopupBusy(false, true);
        }

        /// <summary>
        /// Builds one script that applies the flag as the visibility style of every input and h5
        /// element, using the $$ and setStyle calls, and registers it through
        /// WebUtility.ExecuteJavaScript.
        /// </summary>
        private void setDataControlsVisibility(bool visible)
        {
            string visibleString = visible ? "true" : "false";
            string jsCommand = "$$('input').each(function (element) { element.setStyle('visibility', '" + visibleString + "'); });";
            jsCommand += "$$('h5').each(function (element) { element.setStyle('visibility', '" + visibleString + "'); });";
            WebUtility.ExecuteJavaScript(this, jsCommand);
        }

        #endregion // Protected methods
    }
}
