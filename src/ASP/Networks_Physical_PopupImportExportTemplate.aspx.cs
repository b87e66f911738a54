/*
 * Builds the server control tree and rendered markup for a popup page that lists templates and
 * lets the user upload, download or delete them. The constructor records, once per process, the
 * files the page depends on. FrameworkInitialize then builds the tree, filling the master page's
 * named areas with scripts, styles, a toolbar of link buttons, the main content and the page
 * title. The content area uses a custom render method that writes client script and HTML around
 * nine child controls, picked by index. The client script runs a small state machine over a table
 * of templates and decides which toolbar buttons to show. Download and delete post back with the
 * checked template indexes; upload posts back through the upload control's button.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
#endregion

namespace ASP
{
    /// <summary>
    /// The page type used for requests. It inherits the page's behaviour and event handlers from
    /// its base class, marks itself as needing read/write session state through
    /// IRequiresSessionState, and serves requests directly as an IHttpHandler.
    /// </summary>
    public class settings_networks_physical_popupimportexporttemplate_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupImportExportTemplate, IRequiresSessionState, IHttpHandler {
        #region Fields
        /// <summary>
        /// Static, so it is shared by every instance of the page in the application domain. It is
        /// set once the dependency list is built, so later instances skip rebuilding it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Wrapped form of the dependency list. It is built once in the constructor and added again
        /// to every instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        #endregion

        #region Constructor
        /// <summary>
        /// Runs for each request's page instance. It sets the page's virtual path each time, but
        /// builds the shared dependency list only while __initialized is still false.
        /// </summary>
        public settings_networks_physical_popupimportexporttemplate_aspx()
        {
            // Set before the dependency list is built, so the page's own path is in place for any
            // path resolution the base class does.
            this.AppRelativeVirtualPath = "~/Settings/Networks_Physical_PopupImportExportTemplate.aspx";
            if (!__initialized)
            {
                // The master page, each user control the markup uses, and the .aspx itself. The
                // runtime can use these to track changes to any of the files this page is built
                // from.
                string[] dependencies = new string[] {
                    "~/UC/GenericText.ascx",
                    "~/UC/GeneralMessage.ascx",
                    "~/UC/GenericCheckBox.ascx",
                    "~/UC/GenericContainer.ascx",
                    "~/UC/GenericSelect.ascx",
                    "~/UC/MngLevSub.ascx",
                    "~/WorkingArea.master",
                    "~/UC/GenericGrid.ascx",
                    "~/Settings/Networks_Physical_PopupImportExportTemplate.aspx",
                    "~/UC/Upload/UploadFileControl.ascx",
                    "~/UC/PageTitle.ascx",
                    "~/UC/WebApiStats.ascx",
                    "~/UC/GenericTextArea.ascx",
                    "~/UC/GenericTextBox.ascx"
                };
                // The wrapped list is stored before the flag is set, so a later instance that sees
                // the flag as true finds a list to add.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Casts the current application instance to global_asax. The cast throws if the running
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile, which gives typed access for code in this
        /// page.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #endregion

        #region Control Tree
        /// <summary>
        /// Fills the master's ScriptArea with a script tag that loads the dropzone library from the
        /// site's script folder.
        /// </summary>
        private void __BuildControlScriptArea1(Control __ctrl)
        {
            ((IParserAccessor)__ctrl).AddParsedSubObject(new LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/dropzone/dropzone.min.js\"></script>\r\n"));
        }

        /// <summary>
        /// Fills the master's CssArea with the two dropzone stylesheets, in the basic-then-full
        /// order shown.
        /// </summary>
        private void __BuildControlSccArea1(Control __ctrl)
        {
            ((IParserAccessor)__ctrl).AddParsedSubObject(new LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" type=\"text/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/dropzone.min.css\" type=\"text/css\" media=\"screen\" />\r\n"));
        }

        /// <summary>
        /// Each builder below creates one control and stores it in the matching field before
        /// setting its properties, so base-class code can reach it through the field. Setting
        /// TemplateControl ties it to this page for path resolution, and ApplyStyleSheetSkin
        /// applies the theme's skin before the ID is set.
        /// </summary>
        private Label __BuildControlLabelWaitMessage()
        {
            Label label = new Label();
            LabelWaitMessage = label;
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "LabelWaitMessage";
            return label;
        }

        /// <summary>
        /// Upload button. It has no server Click handler here: the client script wires its click to
        /// a postback through uploadTemplate's own update button.
        /// </summary>
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlLinkButtonUploadTemplateFile()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton button = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            LinkButtonUploadTemplateFile = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "LinkButtonUploadTemplateFile";
            button.CssClass = "watLoaddata";
            return button;
        }

        /// <summary>
        /// Download button. Its server Click handler receives the postback that the client script
        /// rewrites to carry the checked template indexes.
        /// </summary>
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlLinkButtonDownloadTemplateFile()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton button = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            LinkButtonDownloadTemplateFile = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "LinkButtonDownloadTemplateFile";
            button.CssClass = "watSavedata";
            // Removing the handler before adding it keeps at most one subscription of
            // LinkButtonDownloadTemplateFile_Click on this button.
            button.Click -= new EventHandler(LinkButtonDownloadTemplateFile_Click);
            button.Click += new EventHandler(LinkButtonDownloadTemplateFile_Click);
            return button;
        }

        /// <summary>
        /// Delete button. It works like download but also puts the page in its in-progress state
        /// before posting back.
        /// </summary>
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlLinkButtonDeleteTemplate()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton button = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            LinkButtonDeleteTemplate = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "LinkButtonDeleteTemplate";
            button.CssClass = "watGenericDelete";
            // Same remove-then-add pattern as download, so LinkButtonDeleteTemplate_Click is
            // subscribed only once.
            button.Click -= new EventHandler(LinkButtonDeleteTemplate_Click);
            button.Click += new EventHandler(LinkButtonDeleteTemplate_Click);
            return button;
        }

        /// <summary>
        /// Cancel button. It has no server handler; the client script resets the UI state instead,
        /// and its onclick returns false so no postback follows.
        /// </summary>
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlLinkButtonCancel()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton button = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            LinkButtonCancel = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "LinkButtonCancel";
            button.CssClass = "watGenericUndo";
            return button;
        }

        /// <summary>
        /// Close button. It has a server handler, but the client script sets its onclick to return
        /// false and reloads the parent window instead.
        /// </summary>
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbClose()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton button = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            ilbClose = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "ilbClose";
            button.CssClass = "watPopupClose";
            button.Click -= new EventHandler(ilbClose_Click);
            button.Click += new EventHandler(ilbClose_Click);
            return button;
        }

        /// <summary>
        /// Fills the master's ToolbarArea. It writes literal markup, then the wait label and five
        /// link buttons in a fixed order, each separated by whitespace literals. The client script
        /// finds these buttons with selectors such as td.dosome a#LinkButtonUploadTemplateFile, so
        /// they must stay inside the td with class dosome.
        /// </summary>
        private void __BuildControlContent1(Control __ctrl)
        {
            IParserAccessor parser = __ctrl;
            // The pnlWrapperGenericPopup div is a marker for page-level script. The style block
            // pins the toolbar and input area with fixed positioning and pads the scrollable
            // content by 145px so it starts below them. It also styles the template table, its
            // selected rows and the file input. The literal ends partway through the h4 tag, so
            // the wait label is rendered inside that heading.
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n    <style type=\"text/css\">\r\n\r\n         .generalmessage {\r\n             margin: 5px 30px 0px 10px;\r\n         }\r\n\r\n        #workingArea {\r\n            margin : 0;\r\n            overflow: hidden;\r\n        }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaToolbarArea {\r\n             position: fixed;\r\n             z-index:100;\r\n             width: 100%;\r\n             height: 50px;\r\n             padding: 0px;\r\n             margin: 0px;\r\n         }\r\n\r\n         #workingArea .wkaWrapperArea.showToolbar .wkaContentArea {\r\n             padding-top:40px;\r\n         }\r\n\r\n          .inputArea {\r\n            padding-left:10px;\r\n            position:fixed;\r\n            z-index:100;\r\n            width:100%;\r\n            background-color:white;\r\n            border-bottom: 1px solid #CCCCCC;\r\n        }\r\n\r\n         .scrollableContent {\r\n             padding-top:145px;\r\n             padding-right: 28px;\r\n         }\r\n\r\n         .dosome a {\r\n             float:left;\r\n         }\r\n\r\n             .dosome a.watPopupClose {\r\n                 float: right;\r\n             }\r\n\r\n         #HeaderLabelWaitMessage {\r\n            display: inline;\r\n            padding-left: 30px;\r\n         }\r\n\r\n         #tableTemplateToDownloadSelection {\r\n           \r\n             border: 1px solid #AAAAAA;\r\n             border-top: 0px solid black;\r\n             margin: 10px;\r\n             padding: 0px;\r\n             width: 400px;\r\n         }\r\n\r\n             #tableTemplateToDownloadSelection tr th,\r\n             #tableTemplateToDownloadSelection tr td {\r\n                padding:2px;\r\n                padding-left:5px;\r\n                white-space: nowrap;\r\n                background-color: #E4E4E4;\r\n                border-top: 1px solid #AAAAAA;\r\n                /* border-bottom: 1px solid #AAAAAA; */\r\n             }\r\n\r\n             #tableTemplateToDownloadSelection thead tr th {\r\n                 height: 16px;\r\n                 font-size: 9px;\r\n                 color: #333333;\r\n                 background-color: #99CCFF;\r\n             }\r\n\r\n             #tableTemplateToDownloadSelection tr td {\r\n                 height: 18px;\r\n                 font-size:10px;\r\n                 vertical-align:middle; \r\n             }\r\n\r\n             #tableTemplateToDownloadSelection tbody {\r\n                 cursor:pointer;\r\n             }\r\n\r\n             #tableTemplateToDownloadSelection tr.template-to-download-selected td {\r\n                 background-color: #FFFF99;\r\n             }\r\n\r\n         /* twaek the file upload televisGo usercontrol to hide execute button*/\r\n\r\n         td.wdeRecordDetail input[Type=\"file\"] {\r\n             width: 400px;\r\n         }\r\n         /*\r\n         td.wdeRecordDetail .uploadFileControlBtnUpdate {\r\n             display:none;\r\n         }\r\n\r\n             */\r\n     </style>\r\n\r\n    <table>\r\n    <tr>\r\n        <td class=\"goprev\"></td>\r\n        <td class=\"dosome\">\r\n           <table id=\"PanelWaitMessage\">\r\n               <tr>\r\n                    <td><img src=\"../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                    <td style=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">"));
            // The wait label sits inside the PanelWaitMessage table. The client script shows that
            // table only in the operation-in-progress state.
            parser.AddParsedSubObject(__BuildControlLabelWaitMessage());
            parser.AddParsedSubObject(new LiteralControl("</h4></td>\r\n               </tr>\r\n           </table>\r\n           "));
            // The buttons render left to right in this order because of the float:left rule on
            // td.dosome a. The close button floats right through its watPopupClose class.
            parser.AddParsedSubObject(__BuildControlLinkButtonUploadTemplateFile());
            parser.AddParsedSubObject(new LiteralControl(" \r\n           "));
            parser.AddParsedSubObject(__BuildControlLinkButtonDownloadTemplateFile());
            parser.AddParsedSubObject(new LiteralControl(" \r\n           "));
            parser.AddParsedSubObject(__BuildControlLinkButtonDeleteTemplate());
            parser.AddParsedSubObject(new LiteralControl("\r\n           "));
            parser.AddParsedSubObject(__BuildControlLinkButtonCancel());
            parser.AddParsedSubObject(new LiteralControl("\r\n           "));
            parser.AddParsedSubObject(__BuildControlilbClose());
            parser.AddParsedSubObject(new LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n"));
        }

        /// <summary>
        /// Literal whose content is written first in the content area, before the client script
        /// block.
        /// </summary>
        private Literal __BuildControlLiteralJsStartupData()
        {
            Literal literal = new Literal();
            LiteralJsStartupData = literal;
            literal.TemplateControl = this;
            literal.ID = "LiteralJsStartupData";
            return literal;
        }

        /// <summary>
        /// Literal rendered inside the h5 heading at the top of the upload input area.
        /// </summary>
        private Literal __BuildControlliteralBoxSelectTemplate()
        {
            Literal literal = new Literal();
            literalBoxSelectTemplate = literal;
            literal.TemplateControl = this;
            literal.ID = "literalBoxSelectTemplate";
            return literal;
        }

        /// <summary>
        /// Literal rendered inside the upload area's table, just before the upload control.
        /// </summary>
        private Literal __BuildControljavaScriptPlaceHolder()
        {
            Literal literal = new Literal();
            javaScriptPlaceHolder = literal;
            literal.TemplateControl = this;
            literal.ID = "javaScriptPlaceHolder";
            return literal;
        }

        /// <summary>
        /// User controls are started with InitializeAsUserControl against this page, not through
        /// TemplateControl and skins as the plain controls are. The render method reads this
        /// control's BtnUpdate and HasFile.
        /// </summary>
        private uc_upload_uploadfilecontrol_ascx __BuildControluploadTemplate()
        {
            uc_upload_uploadfilecontrol_ascx upload = new uc_upload_uploadfilecontrol_ascx();
            uploadTemplate = upload;
            upload.InitializeAsUserControl(this.Page);
            upload.ID = "uploadTemplate";
            return upload;
        }

        /// <summary>
        /// Literal rendered after the upload control inside the same table.
        /// </summary>
        private Literal __BuildControllitNamingRules()
        {
            Literal literal = new Literal();
            litNamingRules = literal;
            literal.TemplateControl = this;
            literal.ID = "litNamingRules";
            return literal;
        }

        /// <summary>
        /// The message control gets the default value of its type enumeration, which is that enum's
        /// zero value.
        /// </summary>
        private uc_generalmessage_ascx __BuildControlGeneralMessage1()
        {
            uc_generalmessage_ascx message = new uc_generalmessage_ascx();
            GeneralMessage1 = message;
            message.InitializeAsUserControl(this.Page);
            message.ID = "GeneralMessage1";
            // default(...) for an enum is the member with value 0, or plain 0 if no member has
            // that value.
            message.Type = default(Dalvato.Go.Presentation.Web.UC.GeneralMessageType);
            return message;
        }

        /// <summary>
        /// Label rendered as the h5 heading above the template table.
        /// </summary>
        private Label __BuildControlLabelTemplateToDownloadColumnHeader()
        {
            Label label = new Label();
            LabelTemplateToDownloadColumnHeader = label;
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "LabelTemplateToDownloadColumnHeader";
            return label;
        }

        /// <summary>
        /// Literal rendered inside the first data column header (the index column) of the template
        /// table.
        /// </summary>
        private Literal __BuildControlTableHeaderLabelId()
        {
            Literal literal = new Literal();
            TableHeaderLabelId = literal;
            literal.TemplateControl = this;
            literal.ID = "TableHeaderLabelId";
            return literal;
        }

        /// <summary>
        /// Literal rendered inside the second data column header (the name column) of the template
        /// table.
        /// </summary>
        private Literal __BuildControlTableHeaderLabelName()
        {
            Literal literal = new Literal();
            TableHeaderLabelName = literal;
            literal.TemplateControl = this;
            literal.ID = "TableHeaderLabelName";
            return literal;
        }

        /// <summary>
        /// Fills the master's ContentArea. The nine controls are added in the order that
        /// __RenderContent3 reads by index: 0 LiteralJsStartupData, 1 literalBoxSelectTemplate, 2
        /// javaScriptPlaceHolder, 3 uploadTemplate, 4 litNamingRules, 5 GeneralMessage1, 6
        /// LabelTemplateToDownloadColumnHeader, 7 TableHeaderLabelId, 8 TableHeaderLabelName.
        /// Inserting or reordering a control here shifts every index and renders controls in the
        /// wrong places.
        /// </summary>
        private void __BuildControlContent3(Control __ctrl)
        {
            IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject(__BuildControlLiteralJsStartupData());
            parser.AddParsedSubObject(__BuildControlliteralBoxSelectTemplate());
            parser.AddParsedSubObject(__BuildControljavaScriptPlaceHolder());
            parser.AddParsedSubObject(__BuildControluploadTemplate());
            parser.AddParsedSubObject(__BuildControllitNamingRules());
            parser.AddParsedSubObject(__BuildControlGeneralMessage1());
            parser.AddParsedSubObject(__BuildControlLabelTemplateToDownloadColumnHeader());
            parser.AddParsedSubObject(__BuildControlTableHeaderLabelId());
            parser.AddParsedSubObject(__BuildControlTableHeaderLabelName());
            // Replaces the container's default child rendering, so the children appear only where
            // __RenderContent3 calls RenderControl on them.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderContent3));
        }

        /// <summary>
        /// Writes the content area by mixing fixed strings with the children of parameterContainer,
        /// taken by index. It also writes values read from uploadTemplate at render time into the
        /// client script.
        /// </summary>
        private void __RenderContent3(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n\r\n     ");
            // Index 0, LiteralJsStartupData, is written ahead of the script. The script's
            // table-filling function reads a global startUpData.templates with TemplateIndex and
            // TemplateName fields when domready fires.
            parameterContainer.Controls[0].RenderControl(__w);
            // The client module keeps three UI states. In initial, only close is shown. In
            // selected, download and delete appear when a row is checked, and upload appears when
            // a file is present. In operation-in-progress, only the wait panel shows. Clicking a
            // row toggles its checkbox and highlight, then recomputes the state and visibility.
            // For download or delete, checked rows with data-value 3 and 7 build "3,7". The link's
            // postback href then has its empty argument ,'' replaced by ,'templateIdList:3,7'
            // before it is evaluated. Only delete makes inputs readonly and shows the wait panel
            // first.
            __w.Write("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n            window.addEvent('domready', function () {\r\n                networkExt.gridExtEditDevice.initialize();\r\n            });\r\n\r\n            var networkExt = networkExt || {};\r\n\r\n            networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN\r\n\r\n                // Private Fields \r\n                var _divInputAreaTemplateUpload = null; \r\n                var _divScrollableContentGrid = null; \r\n\r\n                var _panelWaitMessage = null;\r\n                var _linkButtonDownloadTemplateFile = null;\r\n                var _linkButtonUploadTemplateFile = null;\r\n                var _linkButtonDeleteTemplate = null;\r\n                var _linkButtonCancel = null;\r\n                var _linkButtonClose = null;\r\n                var _tableBodyTemplateToDownloadSelection = null;\r\n                var _fileInput = null;\r\n\r\n                // initial state: no file is selected\r\n                var STATE_INITIAL = \"initial\";\r\n\r\n                // we are in template save mode and no text entered, but a template is selected from list\r\n                var STATE_TEMPLATE_TO_DOWNLOAD_OR_UPLOAD_SELECTED = \"template_to_download_or_upload_selected\";\r\n\r\n                // additional state flag for the state STATE_TEMPLATE_TO_DOWNLOAD_OR_UPLOAD_SELECTED\r\n                var stateTemplateToDownloadSelected = false;\r\n                var stateTemplateToUploadSelected = false;\r\n\r\n                // when operation in progress\r\n                var STATE_OPERATION_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n                var _state = STATE_INITIAL; // initial state\r\n\r\n                return {\r\n                    initialize: initialize,\r\n                }\r\n\r\n                function initialize() {\r\n\r\n         \r\n                    _divInputAreaTemplateUpload = document.getElement('#inputAreaTemplateUpload');\r\n                    _divScrollableContentGrid = document.getElement('#scrollableContentGrid'); \r\n\r\n                    _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');\r\n                    _linkButtonDownloadTemplateFile = document.getElement('td.dosome a#LinkButtonDownloadTemplateFile');\r\n                    _linkButtonUploadTemplateFile = document.getElement('td.dosome a#LinkButtonUploadTemplateFile');\r\n                    _linkButtonDeleteTemplate = document.getElement('td.dosome a#LinkButtonDeleteTemplate');\r\n                    _linkButtonCancel = document.getElement('td.dosome a#LinkButtonCancel');\r\n                    _linkButtonClose = document.getElement('td.dosome a.watPopupClose');\r\n                    _tableBodyTemplateToDownloadSelection = document.getElement('#tableBodyTemplateToDownloadSelection');\r\n                    // _fileInput = $$('td.wdeRecordDetail input[Type=\"file\"]')[0];\r\n\r\n                    wireToolbarEvent();\r\n\r\n                    // _fileInput.addEvent('change', function () {\r\n                    //    setStateByUserInput();\r\n                    //    setVisibilityByState();\r\n                    //});\r\n\r\n                    fillTemplateTableAndWireEvents();\r\n\r\n                    setStateByUserInput();\r\n                    setVisibilityByState();\r\n                }\r\n\r\n                // EVENT WIRING \r\n\r\n                function wireToolbarEvent()\r\n                { \r\n                    if (_linkButtonClose) {\r\n                        _linkButtonClose.addEvent('click', onClosePopup);\r\n                        _linkButtonClose.onclick = function () { return false; };\r\n                    }\r\n\r\n                    if (_linkButtonCancel) {\r\n                        _linkButtonCancel.addEvent('click', onCancel);\r\n                        _linkButtonCancel.onclick = function () { return false; };\r\n                    }\r\n\r\n                    if (_linkButtonDownloadTemplateFile) {\r\n                        _linkButtonDownloadTemplateFile.addEvent('click', onDownloadTemplateFile);\r\n                        _linkButtonDownloadTemplateFile.onclick = function () { return false; };\r\n                    }\r\n\r\n                    if (_linkButtonUploadTemplateFile) {\r\n                        _linkButtonUploadTemplateFile.addEvent('click', onUploadTemplateFile);\r\n                        _linkButtonUploadTemplateFile.onclick = function () { return false; };\r\n                    }\r\n\r\n                    if (_linkButtonDeleteTemplate) {\r\n                        _linkButtonDeleteTemplate.addEvent('click', onDeleteTemplate);\r\n                        _linkButtonDeleteTemplate.onclick = function () { return false; };\r\n                    }\r\n                     \r\n                } \r\n\r\n                // FUNCTION THAT RESPONDS TO WIRED EVENTS\r\n\r\n                function onUploadTemplateFile()\r\n                { \r\n                    // __doPostBack('uploadTemplate$btnUpdate', '');\r\n                    ");
            // Writes a client postback call for the upload control's update button, with an empty
            // argument, as the body of onUploadTemplateFile. Clicking the upload link therefore
            // posts back as though that button had been clicked.
            __w.Write(this.ClientScript.GetPostBackEventReference(uploadTemplate.BtnUpdate, ""));
            __w.Write("\r\n                }\r\n\r\n                function onDownloadTemplateFile() {\r\n                    var idSelectedCsvList = getIdSelectedCsvList();\r\n                    if (idSelectedCsvList) {\r\n                        // disableAllBeforePostback(); no disable because its a download\r\n                        // __doPostBack(_linkButtonDownloadTemplateFile.id, 'templateIdList:' + idSelectedCsvList);\r\n                        var newhref = _linkButtonDownloadTemplateFile.href.replace(\",'')\", \",'templateIdList:\" + idSelectedCsvList + \"')\");\r\n                        eval(newhref); // \"javascript:__doPostBack('ctl00......LinkButton...','')\"+\r\n                    }\r\n                }\r\n\r\n                function onDeleteTemplate() {\r\n                    var idSelectedCsvList = getIdSelectedCsvList();\r\n                    if (idSelectedCsvList) {\r\n                        disableAllBeforePostback();\r\n                        // __doPostBack(_linkButtonDeleteTemplate.id, 'templateIdList:' + idSelectedCsvList);\r\n                        var newhref = _linkButtonDeleteTemplate.href.replace(\",'')\", \",'templateIdList:\" + idSelectedCsvList + \"')\");\r\n                        eval(newhref); // \"javascript:__doPostBack('ctl00......LinkButton...','')\"\r\n                    } \r\n                }\r\n\r\n                function getIdSelectedCsvList()\r\n                {\r\n                    var idSelectedCsvList = \"\";\r\n\r\n                    $$('.template-to-download-row').each(function (item) {\r\n                        var itemElement = $(item);\r\n                        var chkElement = itemElement.getElement('input');\r\n                        var itemId = itemElement.get('data-value');\r\n\r\n                        if (chkElement.checked) {\r\n\r\n                            // concatenate comma if non empty\r\n                            if (idSelectedCsvList)\r\n                                idSelectedCsvList = idSelectedCsvList + ',';\r\n\r\n                            // concatenate id\r\n                            idSelectedCsvList = idSelectedCsvList + itemId;\r\n                        }\r\n                    });\r\n\r\n                    return idSelectedCsvList;\r\n                }\r\n\r\n                function onClosePopup(item) {\r\n                    // the same command (explained) is injected via server side in generic popup control\r\n                    // this approach is the best because we skip one postback but we reload interely the parent page\r\n                    // so the parent page is anyway refreshed!!!\r\n                    window.parent.location = window.parent.location;\r\n                }\r\n\r\n                function onCancel()\r\n                {  \r\n                    _state = STATE_INITIAL;\r\n                    setStateByUserInput();\r\n                    setVisibilityByState();\r\n                }\r\n\r\n                // UI STATE MACHINE CONTROLLER\r\n\r\n                function setStateByUserInput() {\r\n\r\n                    // Fill stateTemplateToDownloadSelected\r\n\r\n                    var someRowSelected = false;\r\n\r\n                    $$('.template-to-download-row').each(function (item) {\r\n                        var itemElement = $(item);\r\n                        var chkElement = itemElement.getElement('input');\r\n\r\n                        someRowSelected = someRowSelected || chkElement.checked;\r\n                    });\r\n\r\n                    if (someRowSelected) {\r\n                        stateTemplateToDownloadSelected = true;\r\n                    }\r\n                    else {\r\n                        stateTemplateToDownloadSelected = false;\r\n                    }\r\n\r\n                    // Fill stateTemplateToUploadSelected\r\n                      \r\n                    //if (_fileInput.value && _fileInput.value.length > 0) {\r\n                    if (");
            // HasFile is read once, at render time. bool.ToString gives "True" or "False", and
            // lowercasing turns it into the JavaScript literal true or false. If HasFile is true,
            // the script sees if (true), marks upload as selected and shows the upload button in
            // the selected state. Choosing a file in the browser does not change this value until
            // the next render.
            __w.Write(uploadTemplate.HasFile.ToString().ToLower());
            __w.Write(") {\r\n                        stateTemplateToUploadSelected = true;\r\n                    }\r\n                    else {\r\n                        stateTemplateToUploadSelected = false;\r\n                    }\r\n\r\n                    // summaryze two state\r\n                    if (stateTemplateToUploadSelected || stateTemplateToDownloadSelected) {\r\n                        _state = STATE_TEMPLATE_TO_DOWNLOAD_OR_UPLOAD_SELECTED;\r\n                    }\r\n                    else {\r\n                        _state = STATE_INITIAL;\r\n                    }\r\n\r\n                }\r\n\r\n                function setVisibilityByState()\r\n                {\r\n                    switch (_state)\r\n                    {\r\n                        case STATE_INITIAL:\r\n                            _divInputAreaTemplateUpload.setStyle('display', ''); \r\n                            _divScrollableContentGrid.setStyle('display', ''); \r\n\r\n                            _panelWaitMessage.setStyle('display', 'none');\r\n                            _linkButtonClose.setStyle('display', '');\r\n                            _linkButtonDownloadTemplateFile.setStyle('display', 'none');\r\n                            _linkButtonUploadTemplateFile.setStyle('display', 'none');\r\n                            _linkButtonDeleteTemplate.setStyle('display', 'none');\r\n                            _linkButtonCancel.setStyle('display', 'none');\r\n                            break;\r\n                        case STATE_TEMPLATE_TO_DOWNLOAD_OR_UPLOAD_SELECTED:\r\n                            _divInputAreaTemplateUpload.setStyle('display', ''); \r\n                            _divScrollableContentGrid.setStyle('display', ''); \r\n\r\n                            _panelWaitMessage.setStyle('display', 'none');\r\n                            _linkButtonClose.setStyle('display', '');\r\n\r\n                            if (stateTemplateToDownloadSelected) {\r\n                                _linkButtonDownloadTemplateFile.setStyle('display', '');\r\n                                _linkButtonDeleteTemplate.setStyle('display', '');\r\n                            }\r\n                            else {\r\n                                _linkButtonDownloadTemplateFile.setStyle('display', 'none');\r\n                                _linkButtonDeleteTemplate.setStyle('display', 'none');\r\n                            }\r\n\r\n                            if (stateTemplateToUploadSelected)\r\n                                _linkButtonUploadTemplateFile.setStyle('display', '');\r\n                            else\r\n                                _linkButtonUploadTemplateFile.setStyle('display', 'none');\r\n\r\n                            _linkButtonCancel.setStyle('display', 'none');\r\n                            break;\r\n                        case STATE_OPERATION_IN_PROGRESS:\r\n                            _divInputAreaTemplateUpload.setStyle('display', ''); \r\n                            _divScrollableContentGrid.setStyle('display', ''); \r\n\r\n                            _panelWaitMessage.setStyle('display', '');\r\n                            _linkButtonClose.setStyle('display', 'none');\r\n                            _linkButtonDownloadTemplateFile.setStyle('display', 'none');\r\n                            _linkButtonUploadTemplateFile.setStyle('display', 'none');\r\n                            _linkButtonDeleteTemplate.setStyle('display', 'none');\r\n                            _linkButtonCancel.setStyle('display', 'none');\r\n                    }\r\n                }\r\n\r\n                // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS\r\n\r\n                function fillTemplateTableAndWireEvents()\r\n                {\r\n                    var index = 0; // correspond to the zero based position on array of templates\r\n\r\n                    startUpData.templates.each(function (template) {\r\n                        var rowEl = new Element('tr', {\r\n                            'class': 'template-to-download-row',\r\n                            'data-id': index,\r\n                            'data-value': template.TemplateIndex, // server side index used for postback\r\n                            events: {\r\n                                click: function () {\r\n                                    var selectedIndex = $(this).get('data-id');\r\n                                    // alert('debug clicked: ' + selectedIndex);\r\n                                    selectRowOnTableTemplateToUpdateSelection(selectedIndex);\r\n\r\n                                    setStateByUserInput();\r\n                                    setVisibilityByState();\r\n                                }\r\n                            },\r\n                        });\r\n\r\n                        var tdEl1 = new Element('td', { style: 'width:30px' } ); \r\n                        tdEl1.inject(rowEl);\r\n                        var tdEl1Child = new Element('input', {\r\n                            type: 'checkbox'\r\n                        });\r\n                        tdEl1Child.inject(tdEl1);\r\n\r\n                        var tdEl2 = new Element('td', {\r\n                            html: template.TemplateIndex,\r\n                            style: 'width:40px',\r\n                        }); \r\n                        tdEl2.inject(rowEl);\r\n\r\n\r\n                        var tdEl3 = new Element('td', {\r\n                            html: escapeHtml(template.TemplateName),\r\n                        }); \r\n                        tdEl3.inject(rowEl);\r\n\r\n                        rowEl.inject(_tableBodyTemplateToDownloadSelection);\r\n\r\n                        index++;\r\n                    });\r\n                }\r\n\r\n                function disableAllBeforePostback()\r\n                {\r\n                    // readonly all! no care of rollback tfrom his action because of the following postback\r\n                    // we use readonly instead of disabled because disabled input are not posted back\r\n                    $$('input').set('readonly', 'readonly');\r\n\r\n                    _state = STATE_OPERATION_IN_PROGRESS;\r\n                    setVisibilityByState();\r\n                }\r\n\r\n                function selectRowOnTableTemplateToUpdateSelection(zeroBasedIndex)\r\n                {\r\n                  \r\n\r\n                    $$('.template-to-download-row').each(function (item) {\r\n                        var itemElement = $(item);\r\n                        var chkElement = itemElement.getElement('input');\r\n\r\n                        var itemId = itemElement.get('data-id');\r\n\r\n                        if (zeroBasedIndex == itemId) {\r\n                            \r\n                            var hasClass = itemElement.hasClass('template-to-download-selected');\r\n\r\n                            if (hasClass) {\r\n                                chkElement.checked = false;\r\n                                itemElement.removeClass('template-to-download-selected');\r\n                            }\r\n                            else {\r\n                                chkElement.checked = true;\r\n                                itemElement.addClass('template-to-download-selected');\r\n                            }\r\n                        }\r\n                    });\r\n                }\r\n\r\n            })(); // networkExt.gridExt END\r\n\r\n       //]]>\r\n    </script>\r\n\r\n    <div id=\"inputAreaTemplateUpload\" class=\"inputArea\">\r\n         \r\n        <div id=\"box\">\r\n            <table class=\"wkaDataEntry\">\r\n                <tr>\r\n                    <td class=\"wdeRecordDetail\">\r\n                        <blockquote class=\"detail\" style=\"margin-right:20px;margin-top: 10px;\">\r\n                            <h5>\r\n                                ");
            // Index 1, literalBoxSelectTemplate, becomes the heading of the fixed input area,
            // whose div id inputAreaTemplateUpload the script looks up.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n                            </h5>\r\n                            <table> \r\n                                ");
            // Indexes 2 to 4 (javaScriptPlaceHolder, uploadTemplate, litNamingRules) render in
            // order inside one table within the input area. They must therefore produce markup
            // that is valid inside that table.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n                                ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                                ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n                            </table>\r\n                     </blockquote>\r\n                    </td>\r\n                </tr>\r\n             </table>\r\n        </div>\r\n    </div>\r\n\r\n    <div id=\"scrollableContentGrid\" class=\"scrollableContent\">\r\n\r\n        ");
            // Index 5, GeneralMessage1, renders at the top of the scrollable grid area, above the
            // template table.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n\r\n         <table class=\"wkaDataEntry\">\r\n                <tr>\r\n                    <td class=\"wdeRecordDetail\">\r\n                        <blockquote class=\"detail\" style=\"margin-left: 12px;width:100%\">\r\n\r\n                             <h5>\r\n                                ");
            // Index 6, the column header label, becomes the h5 title above the template table.
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n                             </h5>\r\n\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" id=\"tableTemplateToDownloadSelection\"> \r\n                                <thead>\r\n                                    <tr>\r\n                                        <th></th>\r\n                                        <th>");
            // Indexes 7 and 8 fill the index and name header cells. The first header cell stays
            // empty for the checkbox column. The tbody is left empty and filled by
            // fillTemplateTableAndWireEvents with one row per template.
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("</th>\r\n                                        <th>");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("</th>\r\n                                    </tr>\r\n                                </thead>\r\n                                <tbody id=\"tableBodyTemplateToDownloadSelection\">\r\n                \r\n                                </tbody>\r\n                            </table>\r\n\r\n                        </blockquote>\r\n                    </td>\r\n                </tr>\r\n             \r\n           </table>\r\n    </div>\r\n\r\n");
        }

        /// <summary>
        /// Page title user control, started against this page like the other user controls.
        /// </summary>
        private uc_pagetitle_ascx __BuildControlPageTitle1()
        {
            uc_pagetitle_ascx title = new uc_pagetitle_ascx();
            PageTitle1 = title;
            title.InitializeAsUserControl(this.Page);
            title.ID = "PageTitle1";
            return title;
        }

        /// <summary>
        /// Fills the master's PageTitleArea with the page title control, wrapped in whitespace
        /// literals.
        /// </summary>
        private void __BuildControlContent5(Control __ctrl)
        {
            IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            parser.AddParsedSubObject(__BuildControlPageTitle1());
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Sets page-level options and registers one template per master placeholder. Static client
        /// IDs keep ids such as LinkButtonDownloadTemplateFile, HeaderLabelWaitMessage and the
        /// table ids the same in the output, which the script and the CSS id selectors depend on.
        /// Culture is set before any content template is built.
        /// </summary>
        private void __BuildControlTree(settings_networks_physical_popupimportexporttemplate_aspx __ctrl)
        {
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            __ctrl.ClientIDMode = ClientIDMode.Static;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Each content template is keyed by the name of a placeholder in WorkingArea.master. A
            // name that does not match a placeholder there makes that content fail to attach.
            this.AddContentTemplate("ScriptArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlScriptArea1)));
            this.AddContentTemplate("CssArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlSccArea1)));
            this.AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent1)));
            this.AddContentTemplate("ContentArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent5)));
            IParserAccessor parser = __ctrl;
            // Whitespace literals that sit between the content blocks of the page markup.
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n \r\n"));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Order matters here. The base class sets up the page, the control tree is then built,
        /// which also sets the master page file and client ID mode. The shared dependency list is
        /// attached next, and request validation is switched on last, so posted values are checked
        /// when the request collections are read.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value that the framework uses as this page type's hash. It must stay the
        /// same for the page type to keep matching.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 827200354;
        }

        /// <summary>
        /// Handles each request by running the base page lifecycle unchanged.
        /// </summary>
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
        #endregion
    }
}
