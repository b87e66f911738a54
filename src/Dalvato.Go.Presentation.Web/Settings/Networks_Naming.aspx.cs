/*
 * Code-behind for a settings page where the names of networks, devices and their resources are
 * edited in a three-level grid and naming XML files are uploaded or downloaded. Page_Load attaches
 * the toolbar and upload handlers and sets up the filter, labels, scripts and upload control. If
 * the query string asks for a cancel, it deletes the uploaded file; otherwise it applies any file
 * found at the request path and loads the grid. Save and Snapshot both go through SaveNaming,
 * which merges posted grid values into the loaded networks, checks alarm delays and stores them.
 * Snapshot then streams the stored site back as an XML attachment.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Naming configuration page.
    /// </summary>
    public partial class Networks_Naming : WebPage
    {
        /// <summary>
        /// Tieni traccia dell'esito dell'ultimo caricamento del file di naming, accettato o meno che
        /// sia.
        /// </summary>
        private ActionResult _lastUploadResult;

        #region Boilerplate

        /// <summary>Gets the business function ID.</summary>
        /// <value>The business function ID.</value>
        protected override int BusinessFunctionId
        {
            get { return 3 /*Networks settings*/; }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Handlers are attached on every request because each request builds a new page
            // object. Attaching them here, before postback events are raised, is what lets toolbar
            // and upload events reach this page.
            ToolBar1.ButtonClick += new Dalvato.Go.Presentation.Web.UC.ButtonClickEventHandler(PageToolbar1_ButtonClick);
            uploadNaming.OnUploaded += uploadNaming_OnUploaded;
            uploadNaming.OnNoFileSelected += uploadNaming_OnNoFileSelected;
            uploadNaming.OnUnsupportedExtension += uploadNaming_OnUnsupportedExtension;
            uploadNaming.OnDeleting += uploadNaming_OnDeleting;
            uploadNaming.OnFileCheckFailed += uploadNaming_OnFileCheckFailed;

            // A message stored in Session["UploadedNetNamingTemplates"] by an earlier request wins
            // over the default prompt. With acquisition running, the message is cleared just
            // below.
            GeneralMessage1.Text = (Session["UploadedNetNamingTemplates"] == null) ? DictionaryConstants.UPLOAD_A_NETWORK_NAMING_RULES_FILE[CultureCode] : (String)Session["UploadedNetNamingTemplates"];

            // Occultamento dei service non usati con acquisizioni in esecuzione.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Running)
            {
                // While acquisition runs, snapshot and grid-editing buttons are hidden. Only the
                // edit-while-running entry stays on the toolbar.
                GeneralMessage1.Text = null;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                ToolBar1.TakeSnapshotVisible = false;
                ToolBar1.ApplySnapshotVisible = false;
                ToolBar1.GridEditingVisible = false;
            }
            else
            {
                // When acquisition is not running, grid editing stays available but without its
                // cancel button.
                ToolBar1.GridEditingForceHideGridCancelButton = true;
            }
            // The modal popup stylesheet is written into modalPopupCSSLink so the start/stop popup
            // renders styled.
            UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
            // Emits the domready script each load. It embeds the upload control's own script, so
            // it must run after uploadNaming exists.
            BuildScript();
            // The template section is never used on this page, so it is hidden on every load, as
            // is tdSelectTemplate below.
            TemplateSection.Visible = false;

            // Setta il filtro.
            SetFilter();

            // Set labels.
            SetLabels();

            // Set images.
            SetImages();

            // Set dei parametri di upload.
            uploadNaming.Type = UC.UpdateFileUpload.FileType.NetworkNamingSnapshotOrRules;
            // Only .xml is accepted. Other extensions raise OnUnsupportedExtension, whose message
            // quotes this same value.
            uploadNaming.SupportedExtension = ".xml";
            // Every upload is saved under this one fixed name in the bin folder. With
            // EraseFolderBeforeUpload false, a new upload replaces the previous file and other
            // files there are left alone.
            uploadNaming.ForcedFileName = "NetworkNamingSnapshotOrRules.last.xml";
            uploadNaming.FilePath = Paths.BinFolder;
            uploadNaming.EraseFolderBeforeUpload = false;
            // Uses the same helper and argument order as the editable name columns in
            // LoadNetworksGrid. Uploading and in-grid name editing are therefore enabled or
            // disabled together.
            uploadNaming.Enabled = SupervisorStatusHelper.GetValueIfRunning(false, true);

            // Il KeepPostedData deve essere a TRUE apposta nella sola pagina di naming.
            NetworksGrid1.KeepPostedData = true;

            tdSelectTemplate.Visible = false;

            // Cancel=1 in the query string means the user abandoned an upload. The file is removed
            // and the grid is not loaded for that request.
            if (Request.QueryString["Cancel"] == "1")
            {
                DeleteFile();
            }
            else
            {
                // Applies a naming file only when one exists at the request path. The
                // NetworkNamingApplyConfigurationChanges setting is passed through, and the result
                // is kept for uploadNaming_OnUploaded to report.
                if (File.Exists(Request.FilePath))
                    _lastUploadResult = TheSupervisor.Instance.ApplyUserDataFromFile(Request.FilePath, (bool)GenericSettings.NetworkNamingApplyConfigurationChanges);

                // Runs on every non-cancel request, postbacks included. The grid therefore already
                // holds the stored networks when SaveNaming later reads NetworksGrid1.Networks.
                LoadNetworksGrid();
            }
        }
        #endregion

        #region Translations etc

        protected override void SetImages()
        {
            // Image shown by the upload control next to its title.
            uploadNaming.ImageUrl = "/media/img/Others/Upgrade/NetworkNamingRules.gif";
        }

        protected override void SetLabels()
        {
            // Labels come either from DictionaryConstants entries indexed by CultureCode or from
            // Translate. Both resolve to the current user's language.
            TemplateTitle.InnerText = Translate(1255);

            literalBoxSelectTemplate.Text = DictionaryConstants.NETWORK_NAMING_RULES[CultureCode];
            literalBoxSelectDevice.Text = DictionaryConstants.SELECT_DEVICES[CultureCode];
            litTemplate.Text = DictionaryConstants.DEVICE_TEMPLATE[CultureCode];
            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL);
            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode];

            uploadNaming.Title =
                Translate(347, 10);
        }

        /// <summary>
        /// Builds the breadcrumb as three levels: Settings, then Interfaces, then Naming.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.NAMING));
        }

        #region Utility methods and JavaScript blocks

        /// <summary>
        /// Iserisce lo script che nasconde l'elenco dei template.
        /// </summary>
        private void ApplyHidingScript()
        {
            // Produces a domready script that hides the element with id 'box'. Assigning it
            // replaces anything already in jsPlaceHolder.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.AppendLine("//<![CDATA[");
            sb.AppendLine("window.addEvent('domready',function() {");
            sb.AppendLine("$('box').setStyle('display','none');");
            sb.AppendLine("});");
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");
            jsPlaceHolder.Text = sb.ToString();
        }

        /// <summary>
        /// Builds the script.
        /// </summary>
        private void BuildScript()
        {
            // costruzione script relativo al caricamento del template
            StringBuilder sb = new StringBuilder();
            // Both fileLoader and tdCancel start hidden when the DOM is ready. They appear only
            // when displayButtons is called with 'post'.
            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.AppendLine("//<![CDATA[");
            sb.AppendLine("window.addEvent('domready',function() {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');");
            // The upload control's script is inserted inside the same domready function, so it
            // runs after the DOM is ready.
            sb.AppendLine(uploadNaming.GetScript());
            // displayButtons('post') shows the loader and cancel cell; any other phase hides them.
            // In both cases the upload control's disable script runs afterwards.
            sb.AppendLine("function displayButtons(phase) {");
            sb.AppendLine("if (phase == 'post') {");
            sb.AppendLine("$('fileLoader').setStyle('display', '');");
            sb.AppendLine("$('tdCancel').setStyle('display', '');}");
            sb.AppendLine("else {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');}");
            sb.AppendLine(uploadNaming.GetDisableScript());
            sb.AppendLine("}");
            // hideMenu hides every div with id menuGeneral or mngLev4 by setting their visibility
            // to hidden.
            sb.AppendLine("function hideMenu() {");
            sb.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            sb.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            sb.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            sb.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            sb.AppendLine("}");
            sb.AppendLine("});");
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");
            // Replaces the whole content of javaScriptPlaceHolder, so calling this twice in one
            // request leaves only the last script.
            javaScriptPlaceHolder.Text = sb.ToString();
        }

        /// <summary>
        /// Cancella nel server il file di naming appena caricato.
        /// </summary>
        private void DeleteFile()
        {
            // Both the file at the request path and the path remembered in Session["LastSentFile"]
            // are deleted.
            try
            {
                FileSystemHelper.SafeDelete(Request.FilePath);
                var lastSentFile = Session["LastSentFile"] as string;
                FileSystemHelper.SafeDelete(lastSentFile);
            }
            finally
            {
                // In the finally block, the session flags are reset and the message is shown even
                // if a delete throws. The exception still propagates after this block.
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;
                GeneralMessage1.Text = Translate(872);
            }
        }

        /// <summary>
        /// Load data into the NetworkGrid1 control or reload it if it's already loaded
        /// that's the case when saving data
        /// </summary>
        private void LoadNetworksGrid()
        {
            // Rebuilds the grid from the provider at level three. After a save, this shows stored
            // values instead of what was posted.
            var site = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Three);
            NetworksGrid1.Networks = site.Networks;

            // Gestione visibilità colonne memorizzabili nel censimento
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // Each column is looked up by its ColumnType name, so these keys must match the names
            // the grid registered.
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            // The calculated name and the editable name columns take opposite helper arguments.
            // One view shows the computed name, the other shows edit boxes, and both are never
            // switched on by the same state.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(true, false);
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalShortNameEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalNameEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalShortNameEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            // The alarm delay edit column follows the same rule as the name edits. Its values are
            // what SaveNaming validates.
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelayEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
        }

        #endregion

        #region ToolBar & Send File commands

        /// <summary>
        /// Toolbar commands arrive here after Page_Load has loaded the grid.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, Dalvato.Go.Presentation.Web.UC.ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case Dalvato.Go.Presentation.Web.UC.ToolbarButtonType.GridSave:
                    // Tracing, reloading and the success message happen only when SaveNaming
                    // stored the data. On failure, SaveNaming has already set the error message
                    // and the posted grid.
                    if (SaveNaming())
                    {
                        User user = Session["WebUser"] as User;
                        // The user is read from Session["WebUser"] so the naming change is logged
                        // against them.
                        UserAction.Instance.Trace(user, UserActivityLoggingType.VisualizationModify, UserActivityLoggingMessages.DevicesNamingModifyAndSave);

                        // No automatic profiles to re-create: the lean hierarchy keeps none (its conversion turns
                        // historical profiles into device tags and drops the automatic ones).
                        // The grid is reloaded after saving so it shows the stored values and not
                        // only what was posted.
                        LoadNetworksGrid();
                        // The success message replaces any upload message set earlier in this
                        // request.
                        GeneralMessage1.Text = Translate(1182);
                    }
                    break;

                case Dalvato.Go.Presentation.Web.UC.ToolbarButtonType.GridCancel:
                    // Redirecting to the page discards the posted edits, and the next request
                    // reloads stored values. Response.Redirect ends the response by default, so
                    // the break is not reached.
                    Response.Redirect("/Settings/Networks_Naming.aspx");
                    break;

                case Dalvato.Go.Presentation.Web.UC.ToolbarButtonType.TakeSnapshot:
                    // The current grid is saved first, so the snapshot reflects what the user
                    // sees. If alarm delays are invalid, nothing is downloaded.
                    if (SaveNaming())
                    {
                        string content = XmlUserDataApplier.GetDescriptor(TheSupervisor.Instance.CurrentSite, CultureInfo).Serialize();
                        Response.ContentType = "text/xml";
                        // The file name is a lexicographic timestamp, an underscore, then
                        // NetworkNamingSnapshot.xml. Names therefore sort by time.
                        Response.AddHeader("content-disposition", string.Format("attachment;filename=\"{0}_{1}\"", StringHelper.LexicographicTimestampFormat(DateTime.Now), "NetworkNamingSnapshot.xml"));
                        // The UTF-8 byte order mark is written before the XML text so the
                        // downloaded file is marked as UTF-8.
                        Response.BinaryWrite(Encoding.UTF8.GetPreamble());
                        Response.Write(content);
                        // Ending the response stops the page from rendering its HTML after the
                        // XML.
                        Response.End();
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the current data, performing sanity checks e.g. on alarm delay.
        /// </summary>
        /// <returns></returns>
        private bool SaveNaming()
        {
            var loaded = NetworksGrid1.Networks;
            // Posted values are merged onto the networks loaded in Page_Load. The depth of 3
            // matches the GridLevel.Three used when loading.
            var posted = UC.NetworkGridControl.LoadPostedItems(Request, loaded, 3);
            if (posted.AreAlarmDelaysValid())
            {
                // Saving is tagged as a naming change. True tells the caller it may trace, reload
                // or export.
                NetworkGridProvider.SaveSite(posted, Dalvato.Go.Constants.Enums.LogicalDataChange.Naming);
                return true;
            }
            else
            {
                // The error quotes the maximum alarm delay converted from minutes and shown as
                // hours and minutes. For example, a maximum of 90 becomes a one hour thirty minute
                // span.
                GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.ALARM_DELAY_MUST_BE_NONNEGATIVE_AND_LESS_THAN_OR_EQUAL_TO_MINUTES_FORMAT), Dalvato.Go.Presentation.Common.Translation.TimeSpan(CultureInfo, TimeSpan.FromMinutes(GenericSettings.DefaultAlarmDelay.Maximum), new TimeSpanFormat(TimeSpanElement.Hours, TimeSpanElement.Minutes, true, true)));
                // Keeping the posted data lets the reload redisplay what the user typed, so
                // invalid delays can be corrected instead of being lost.
                NetworksGrid1.PostedData = posted;
                NetworksGrid1.KeepPostedData = true;
                LoadNetworksGrid();
                return false;
            }
        }

        /// <summary>
        /// Setta il filtro di ricerca.
        /// </summary>
        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // Sets the 1-based column position the devices filter uses for descriptions.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 4;
            NetworkFilter1.DevicesSection.ChildNodeType_NotUsedSinceAutodetect = NetworksFilterChildNodeType.Input;

            NetworkFilter1.ResourcesSection.Visible = true;
            // Device and resource filters and visual helpers are shown; maintenance filtering is
            // not offered on this page.
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        private void uploadNaming_OnDeleting(object sender, EventArgs e)
        {
            // Deleting from the upload control follows the same cleanup as the Cancel=1 query
            // string path.
            DeleteFile();
        }

        private void uploadNaming_OnFileCheckFailed(object sender, EventArgs<UC.UpdateFileUpload.FileCheckResult> e)
        {
            // Events from any sender other than an UpdateFileUpload are ignored.
            if (!(sender is UC.UpdateFileUpload)) return;

            GeneralMessage1.Text = e.Value.InvalidFileMessage;
        }

        private void uploadNaming_OnNoFileSelected(object sender, EventArgs e)
        {
            // Raised when the upload is submitted without a file.
            GeneralMessage1.Text = Translate(30046);
        }

        private void uploadNaming_OnUnsupportedExtension(object sender, EventArgs e)
        {
            if (!(sender is UC.UpdateFileUpload)) return;

            // The message quotes the control's own SupportedExtension, which Page_Load sets to
            // .xml.
            GeneralMessage1.Text = string.Format(Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), ((UC.UpdateFileUpload)sender).SupportedExtension);
        }

        private void uploadNaming_OnUploaded(object sender, EventArgs<FileUpload> e)
        {
            if (!(sender is UC.UpdateFileUpload)) return;

            // Reports the outcome of the file applied in Page_Load. A successful result is shown
            // as info, any other as a stop message.
            GeneralMessage1.Text = _lastUploadResult.GetMessage(CultureInfo);
            GeneralMessage1.Type = _lastUploadResult.IsSuccessful ? UC.GeneralMessageType.Info : UC.GeneralMessageType.Stop;
        }

        #endregion

        #endregion
    }
}
