/*
 * Lets a user upload an XML file of device templates, pick one of its templates from a dropdown,
 * and apply it to devices selected in a network grid. Page_Load configures the grid, filter,
 * labels and client script, wires the upload control's events, and ends with LoadTemplates.
 * LoadTemplates parses the file at Paths.DeviceTemplatesFilePath, fills the dropdown, and keeps
 * the parsed export in session. Apply, reached through the toolbar's ApplyControllerTemplate
 * button, reads that export back using the dropdown's selected index. The upload, delete and
 * cancel paths all go through CancelLastUpload, which removes the files and resets the session
 * entries used for uploads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_DeviceTemplates : WebPage
    {
        /// <summary>
        /// Session key for the parsed ControllerTemplatesExport: LoadTemplates writes it on each
        /// load and GetSelectedTemplates reads it back.
        /// </summary>
        private const string TemplateSessionName = "_UploadedTemplates";

        #region CONTROLS

        protected Content ContentCSS;
        protected Literal modalPopupCSSLink;
        protected Content Content2;
        protected UC.NetworkFilter NetworkFilter1;
        protected Content Content1;
        protected ToolBar ToolBar1;
        protected Content topForm;
        protected PopupStartStop popupStartStop;
        protected Content Content3;
        protected Literal javaScriptPlaceHolder;
        protected GeneralMessage GeneralMessage1;
        protected Literal litLoadingInProgress;
        protected Literal literalBoxSelectTemplate;
        protected Literal litCancelUpgrade;
        protected UpdateFileUpload uploadNamingRules;
        protected Literal litNamingRules;
        protected HtmlTableRow tdSelectTemplate;
        protected Literal litTemplate;
        protected DropDownList DDLTemplates;
        protected Literal literalBoxSelectDevice;
        protected NetworkGridControl NetworksGrid1;
        protected Content Content5;
        protected PageTitle PageTitle1;
        protected Content Content4;
        protected SubtabMenuNetworks SubtabMenuNetworks1;

        #endregion

        #region PUBLIC OVERRIDE PROPERTIES

        /// <summary>
        /// Gets the business function id.
        /// </summary>
        /// <value>
        /// The business function id.
        /// </value>
        protected override int BusinessFunctionId
        {
            get { return 3; }
        }

        #endregion

        #region EVENT HANDLERS

        protected void Page_Load(object sender, EventArgs e)
        {
            // With view state off, the dropdown and grid are rebuilt on every request, which is
            // why LoadTemplates runs on postbacks too.
            this.EnableViewState = false;

            LoadNetworksGrid();
            SetFilter();

            SetLabels();
            SetImages();
            BuildScript();
            
            //Creating the handler such as UpdateFileUpload.OnUploaded will be raised properly
            uploadNamingRules.OnUploaded += new EventHandler<EventArgs<FileUpload>>(ucUpdateFileUpload_OnUploaded);
            // Handlers are attached on every request because event subscriptions do not survive
            // between requests.
            uploadNamingRules.OnUnsupportedExtension += new EventHandler<EventArgs>(uploadControl_OnUnsupportedExtension);
            uploadNamingRules.OnDeleting += new EventHandler<EventArgs>(uploadControl_OnDeleting);
            uploadNamingRules.OnFileCheckFailed += new EventHandler<EventArgs<UpdateFileUpload.FileCheckResult>>(uploadControl_OnFileNameCheckFailed);
            uploadNamingRules.Type = UpdateFileUpload.FileType.NetworkNamingSnapshot;
            uploadNamingRules.SupportedExtension = ".xml";
            uploadNamingRules.FilePath = Paths.BinFolder;
            uploadNamingRules.ForcedFileName = "DeviceTemplates.xml";
            uploadNamingRules.EraseFolderBeforeUpload = false;

            NetworksGrid1.KeepPostedData = true;

            // Hidden by default; only a successful LoadTemplates can make the apply button
            // visible.
            ToolBar1.ApplyControllerTemplateVisible = false;

            ToolBar1.ButtonClick += toolBar_ButtonClick;

            // A cancel request deletes the uploaded files and returns early, so on this request
            // the acquisition check and LoadTemplates are skipped and the dropdown stays empty.
            if (Request.QueryString["Cancel"] == "1")
            {
                CancelLastUpload();
                return;
            }

            // While data acquisition runs, selection commands are hidden and uploading is
            // disabled; templates are still loaded below.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                ToolBar1.SelectionCommandsVisible = false;
                uploadNamingRules.Enabled = false;
            }

            // Inclusione css delle modal popup
            Dalvato.Go.Presentation.Web.UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // Runs before the toolbar postback event, so the session export and dropdown items are
            // in place when Apply reads them.
            LoadTemplates();
        }

        #endregion

        #region LABELS AND IMAGES

        protected override void SetImages()
        {
            uploadNamingRules.ImageUrl = "/media/img/Others/Upgrade/DeviceTemplates.gif";
        }

        protected override void SetLabels()
        {
            literalBoxSelectTemplate.Text = DictionaryConstants.SELECT_A_DEVICE_TEMPLATE[CultureCode];
            literalBoxSelectDevice.Text = DictionaryConstants.SELECT_DEVICES[CultureCode];

            litTemplate.Text = DictionaryConstants.DEVICE_TEMPLATE[CultureCode];
            litCancelUpgrade.Text = Translate(DictionaryConstants.CANCEL);
            litLoadingInProgress.Text = DictionaryConstants.SENDING_FILE_TO_SERVER_PLEASE_WAIT[CultureCode];
            uploadNamingRules.Title = Translate(DictionaryConstants.DEVICE_TEMPLATES);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.DEVICE_TEMPLATES));
           
        }

        #endregion

        #region UPDLOAD EVENTS

        protected void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.ApplyControllerTemplate:
                    {
                        // Apply needs both a posted device selection and a template index from the
                        // dropdown built in Page_Load.
                        Apply();

                        break;
                    }                
            }
        }



        protected void ucUpdateFileUpload_OnUploaded(object sender, EventArgs<FileUpload> e)
        {
            UpdateFileUpload updateFileUpload = sender as UpdateFileUpload;
            if (updateFileUpload == null)
                return;

            // Reloads the templates so the newly written file is parsed; the upload message is
            // shown only if at least one template was read.
            if (LoadTemplates())
                GeneralMessage1.Text = DictionaryConstants.FILE_HAS_BEEN_UPLOADED[CultureCode];
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Perform the application of the config
        /// </summary>
        private void Apply()
        {
            // When nothing was posted from the grid, this is an empty list and the template is
            // applied to no device.
            IEnumerable<DeviceCoordinates> coordinates = GetSelectedDevices();

            // Resolves the dropdown's value to a template in the export kept in session by
            // LoadTemplates.
            ControllerTemplate template = GetSelectedTemplates();

            TheSupervisor.Instance.ApplyControllerTemplate(template, coordinates);
            GeneralMessage1.Text = DictionaryConstants.DEVICE_TEMPLATE_HAS_BEEN_APPLIED_TO_SELECTED_DEVICES[CultureInfo];
        }

        private void BuildScript()
        {
            // The script hides the loader and cancel cell once the DOM is ready, and defines
            // displayButtons, which shows them only in the 'post' phase and then runs the upload
            // control's disable script. It also defines hideMenu, which hides the menu divs. Both
            // functions are declared inside the domready callback.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.AppendLine("//<![CDATA[");
            sb.AppendLine("window.addEvent('domready',function() {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');");
            sb.AppendLine(uploadNamingRules.GetScript());
            sb.AppendLine("function displayButtons(phase) {");
            sb.AppendLine("if (phase == 'post') {");
            sb.AppendLine("$('fileLoader').setStyle('display', '');");
            sb.AppendLine("$('tdCancel').setStyle('display', '');}");
            sb.AppendLine("else {");
            sb.AppendLine("$('fileLoader').setStyle('display', 'none');");
            sb.AppendLine("$('tdCancel').setStyle('display', 'none');}");
            sb.AppendLine(uploadNamingRules.GetDisableScript());
            sb.AppendLine("}");
            sb.AppendLine("function hideMenu() {");
            sb.AppendLine("document.getElements('div#menuGeneral').each(function(dmg) {");
            sb.AppendLine("dmg.setStyle('visibility', 'hidden');});");
            sb.AppendLine("document.getElements('div#mngLev4').each(function(dlf) {");
            sb.AppendLine("dlf.setStyle('visibility', 'hidden');});");
            sb.AppendLine("}");
            sb.AppendLine("});");
            sb.AppendLine("//]]>");
            sb.AppendLine("</script>");

            javaScriptPlaceHolder.Text = sb.ToString();
        }

        private void CancelLastUpload()
        {
            // The finally block resets the session flags and shows the upload error message even
            // when a delete throws.
            try
            {
                // Delete last uploaded file
                FileSystemHelper.SafeDelete(Paths.DeviceTemplatesFilePath, false);

                // Holds the path of the last sent file; it is cleared to an empty string in the
                // finally block.
                string filePath = Session["LastSentFile"] as string;

                FileSystemHelper.SafeDelete(filePath, false);
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;

                GeneralMessage1.Text = this.Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }


        }

        private IEnumerable<DeviceCoordinates> GetSelectedDevices()
        {
            // Empty items are kept so the posted selection can be matched against the complete
            // list of networks.
            NetworkGridSettings settings = new NetworkGridSettings(false)
            {
                HideEmptyItems = false
            };

            var site = NetworkGridProvider.GetSite(CultureInfo, settings, GridLevel.Three);

            NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, site.Networks, 2);

            // No posted grid data yields an empty collection rather than null.
            if (postedSiteInfo == null)
                return new List<DeviceCoordinates>();

            return NetworkGridProvider.GetSelectedDeviceCoordinates(postedSiteInfo);
        }

        private ControllerTemplate GetSelectedTemplates()
        {
            // The selected value is the template's position in the export, because the dropdown
            // binds Index as its value. For example, with three templates, choosing the second
            // posts "1" and returns ControllerTemplates[1].
            int index = Convert.ToInt32(DDLTemplates.SelectedValue);

            ControllerTemplatesExport export = (ControllerTemplatesExport)Session[TemplateSessionName];

            return export.ControllerTemplates[index];
        }

        /// <summary>
        /// Loads the networks grid view.
        /// </summary>
        private void LoadNetworksGrid()
        {
            // Level one shows the network columns and level two the device columns. The device
            // select column is the only one whose visibility depends on supervisor status.
            NetworkGridSiteDTO dto = NetworkGridProvider.GetSite(CultureInfo, false, GridLevel.Three);

            NetworksGrid1.Networks = dto.Networks;
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;

            NetworksGrid1.DisableDevicesInNoLink = false;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;
        }

        /// <summary>
        /// Load the templates from the file that has been uploaded
        /// </summary>
        /// <returns>True on success, false on failure</returns>
        private bool LoadTemplates()
        {
            ControllerTemplatesExport export = ControllerTemplatesExport.LoadTemplate(Paths.DeviceTemplatesFilePath);
            Session[TemplateSessionName] = export;

            // When a file exists at the request's FilePath, an empty or unreadable export is
            // reported as malformed, the upload is cancelled and false is returned.
            if (System.IO.File.Exists(Request.FilePath))
            {
                if (export == null || export.ControllerTemplates.Count == 0)
                {
                    String message = String.Format(DictionaryConstants.UPLOADED_X_IS_NOT_WELL_FORMED_OR_VIOLATES_EXPECTED_SCHEMA[CultureInfo], System.IO.Path.GetFileName(Request.FilePath));

                    // GetValueIfRunning picks between the null message and the text according to
                    // supervisor status.
                    GeneralMessage1.Text = SupervisorStatusHelper.GetValueIfRunning<string>((string)null, message);
                    CancelLastUpload();

                    tdSelectTemplate.Visible = false;
                    return false;
                }
            }

            // No template available: the template file is removed, the user is prompted to upload
            // one, and the selection row is hidden.
            if (export == null || export.ControllerTemplates.Count == 0)
            {
                FileSystemHelper.SafeDelete(Paths.DeviceTemplatesFilePath, false);

                String message = DictionaryConstants.UPLOAD_A_DEVICE_TEMPLATE_FILE[CultureInfo];

                GeneralMessage1.Text = SupervisorStatusHelper.GetValueIfRunning<string>((string)null, message);
                tdSelectTemplate.Visible = false;
                return false;
            }

            // Success path: the message is cleared, and the apply button and selection row are
            // shown or hidden according to supervisor status.
            GeneralMessage1.Text = "";
            ToolBar1.ApplyControllerTemplateVisible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            tdSelectTemplate.Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);

            // Each template is paired with its list position, so the dropdown value maps straight
            // back to ControllerTemplates[index].
            List<TemplateDto> templates = export.ControllerTemplates.Select((ControllerTemplate controllerTemplate, int index)
                => new TemplateDto(controllerTemplate.Description, index)).ToList();

            // Items are cleared first because LoadTemplates can run twice in one request
            // (Page_Load, then the upload handler), and binding again must not duplicate entries.
            DDLTemplates.Items.Clear();
            DDLTemplates.DataTextField = "Name";
            DDLTemplates.DataValueField = "Index";
            DDLTemplates.DataSource = templates;
            DDLTemplates.DataBind();

            tdSelectTemplate.Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            return true;
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // This uses the same status switch as the grid's select column, so the description
            // column position moves by one together with that column.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = SupervisorStatusHelper.GetValueIfRunning(4, 5);

            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.MaintenanceSection.SelectedOption = NetworkFilter.NetworkFilterMaintenanceSection.FilterMaintenanceOption.ShowAll;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        private void uploadControl_OnDeleting(object sender, System.EventArgs e)
        {
            // Deleting an uploaded file is handled as a cancel: both files are removed and the
            // error message is shown.
            CancelLastUpload();
        }

        private void uploadControl_OnFileNameCheckFailed(object sender, Dalvato.Go.Common.DataTypes.EventArgs<Dalvato.Go.Presentation.Web.UC.UpdateFileUpload.FileCheckResult> e)
        {
            UpdateFileUpload updateFileUpload = sender as UpdateFileUpload;
            if (updateFileUpload == null)
                return;

            // Shows the message carried by the upload control's check result.
            GeneralMessage1.Text = e.Value.InvalidFileMessage;
        }

        private void uploadControl_OnUnsupportedExtension(object sender, System.EventArgs e)
        {
            UpdateFileUpload updateFileUpload = sender as UpdateFileUpload;
            if (updateFileUpload == null)
                return;

            // Fills the translated message with the control's SupportedExtension, which Page_Load
            // sets to ".xml".
            GeneralMessage1.Text = string.Format(this.Translate(DictionaryConstants.FILE_EXTENSION_IS_NOT_VALID), updateFileUpload.SupportedExtension);
        }

        #endregion
    }
}
