/*
 * Builds the server control tree for the alarm categories settings page and hands each region to
 * the master page as a named content template. The constructor records, once per type, the files
 * the page depends on. FrameworkInitialize then sets the master page, static client IDs and
 * culture, and registers seven templates whose builder methods create, configure and nest the user
 * controls, HTML controls and literal markup. Fields declared on the base page class are filled by
 * those builders when the templates are instantiated. Large literal blocks carry the CSS and the
 * client script that drives device and alarm selection, XML filter editing and filter previews.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// Serves requests for the alarm categories page. The page logic comes from the base page
    /// class; this class adds only control construction and request setup. IRequiresSessionState
    /// gives the request read-write session access, and IHttpHandler lets the runtime call
    /// ProcessRequest on it directly. None of the control fields assigned below, such as ToolBar1,
    /// gGridCategories or allAlarmsXml, is declared here, so they live in the base class and must
    /// keep their names there for these assignments to compile.
    /// </summary>
    public class settings_alarms_categories_aspx : Dalvato.Go.Presentation.Web.Settings.Alarms_Categories, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Becomes true once the first instance has filled the shared dependency list; being
        /// static, it lets every later instance of this page skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the dependency paths, computed once per type and added to every instance
        /// in FrameworkInitialize. The framework watches these files and invalidates this page type
        /// when any of them changes.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's own virtual path and, on first construction only, converts the list of
        /// files the page is built from into the wrapped form the framework expects. The array of
        /// paths is filled on every construction, but only the first construction passes it on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_alarms_categories_aspx() {
            // Sized exactly for the 24 paths below, indexes 0 through 23. Adding another entry
            // means raising this size as well; otherwise the new assignment throws
            // IndexOutOfRangeException during construction.
            string[] fileDependencies = new string[24];
            // Application-relative paths starting with the ~ prefix. The list mixes user controls
            // with the master page and this page's own markup, and together they form the set of
            // files whose change invalidates the page.
            fileDependencies[0] = "~/UC/NetworkGridControl.ascx";
            fileDependencies[1] = "~/UC/GenericClientServerConnector.ascx";
            fileDependencies[2] = "~/UC/MngLevSub.ascx";
            fileDependencies[3] = "~/UC/GenericContainer.ascx";
            fileDependencies[4] = "~/UC/GenericDirectOutput.ascx";
            fileDependencies[5] = "~/UC/GenericRadio.ascx";
            // Index 6 is this page's own markup file, so editing the markup also invalidates the
            // page type.
            fileDependencies[6] = "~/Settings/Alarms_Categories.aspx";
            fileDependencies[7] = "~/UC/GenericText.ascx";
            fileDependencies[8] = "~/UC/GenericSelect.ascx";
            fileDependencies[9] = "~/UC/ToolBar.ascx";
            fileDependencies[10] = "~/UC/SubtabItem.ascx";
            fileDependencies[11] = "~/UC/WebApiStats.ascx";
            fileDependencies[12] = "~/UC/GeneralMessage.ascx";
            fileDependencies[13] = "~/UC/PopupStartStop.ascx";
            fileDependencies[14] = "~/UC/PageTitle.ascx";
            fileDependencies[15] = "~/UC/LiteralPageJsonStartupData.ascx";
            fileDependencies[16] = "~/UC/GenericLiteral.ascx";
            // The master page is listed as well, since its placeholders decide where each content
            // template of this page is rendered.
            fileDependencies[17] = "~/WorkingArea.master";
            fileDependencies[18] = "~/UC/MenuGeneral.ascx";
            fileDependencies[19] = "~/UC/SubtabMenuSettingsAlarms.ascx";
            fileDependencies[20] = "~/UC/GenericTextArea.ascx";
            fileDependencies[21] = "~/UC/GenericTextBox.ascx";
            fileDependencies[22] = "~/UC/GenericCheckBox.ascx";
            fileDependencies[23] = "~/UC/GenericGrid.ascx";
            // Identifies which markup file this instance stands for. The framework resolves ~
            // paths and TemplateControl-relative paths against it, so it has to match the page's
            // location under the Settings folder.
            this.AppRelativeVirtualPath = "~/Settings/Alarms_Categories.aspx";
            // Only the first construction computes the wrapped list. The flag is written after the
            // field, so within one thread a flag of true always finds the field already filled.
            if ((ASP.settings_alarms_categories_aspx.@__initialized == false)) {
                // GetWrappedFileDependencies turns the plain path strings into the object form
                // that AddWrappedFileDependencies accepts later, in FrameworkInitialize.
                ASP.settings_alarms_categories_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                ASP.settings_alarms_categories_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the profile for the current request. The cast throws InvalidCastException
        /// if the configured profile object is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application object that handles this request. The cast throws
        /// InvalidCastException if the running application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        
        #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the ScriptArea placeholder. The parser accessor appends children in
        /// call order, so the placeholder receives exactly the literal text below; the script src
        /// is root-relative, so the same file is requested whatever folder the page sits in.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // A LiteralControl renders its text verbatim with no encoding, so the markup written
            // here is exactly what reaches the browser.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/offlinenet" +
                        "works.js\"></script>" +
                        " \r\n"));
            
            #line default
            #line hidden
        }
        
        #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the toolbar user control shown in the ToolbarArea placeholder and turns on its
        /// page edit, record edit and filter preview commands. The page script later looks up
        /// anchors with ids ilbAdd, ilbEdit and ilbSave and a preview anchor inside
        /// div.wkaToolbarArea; each handler is attached only if its anchor exists, so the script
        /// keeps working, with fewer features, when the toolbar renders fewer commands.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_toolbar_ascx @__BuildControlToolBar1() {
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_toolbar_ascx @__ctrl;
            
            #line default
            #line hidden
            // When the application has registered an object activator, controls are resolved
            // through it so a service provider can supply or construct them; otherwise a plain
            // instance is created with new. If the provider returns null for the requested type,
            // the cast still succeeds and the next statement that uses the control throws
            // NullReferenceException. The same choice appears in every builder below except the
            // four h5 headings.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_toolbar_ascx();
            }
            
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // The base-class field is assigned first. InitializeAsUserControl, which follows,
            // attaches the control to this page and builds its own child controls, so the ID and
            // property values set after it are applied to a fully built control.
            this.ToolBar1 = @__ctrl;
            
            #line default
            #line hidden
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "ToolBar1";
            
            #line default
            #line hidden
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // These flags are plain property sets made once the toolbar exists. openPreview in the
            // page script still refuses to act while the ilbFilterPreview element carries the
            // disabled class; once a category is selected it asks myClientDataEntry for the record
            // id and opens the modal with /Settings/FilterPreview.aspx?categoryID= followed by
            // that id, for example categoryID=7 for record 7, and does nothing when no id is
            // returned.
            @__ctrl.PageEditCommandsVisible = true;
            
            #line default
            #line hidden
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.RecordEditCommandsVisible = true;
            
            #line default
            #line hidden
            #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.FilterPreviewVisible = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 9 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the ToolbarArea placeholder: the toolbar wrapped in whitespace
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // The toolbar is created inside this call, so each instantiation of the template
            // builds a new toolbar and stores it in ToolBar1 before the parser accessor makes it a
            // child of the placeholder container passed in.
            @__parser.AddParsedSubObject(this.@__BuildControlToolBar1());
            
            #line default
            #line hidden
            #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds popupStartStop for the TopForm template. Apart from its ID it receives no
        /// property values here, so it runs with whatever defaults the control itself defines.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_popupstartstop_ascx @__BuildControlpopupStartStop() {
            #line 18 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_popupstartstop_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_popupstartstop_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_popupstartstop_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_popupstartstop_ascx();
            }
            
            #line 18 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.popupStartStop = @__ctrl;
            
            #line default
            #line hidden
            #line 18 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 18 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "popupStartStop";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 18 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the TopForm placeholder: popupStartStop followed by the modal preview
        /// container. The script's openModalPopUpDevices shows devicePanel and modalPopUpContainer
        /// and writes an iframe pointing at the given URL into previewIframeContainer;
        /// closeModalPopUp hides the container again. Both reach these elements only by their
        /// literal ids.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
            #line 19 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 19 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 19 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // popupStartStop is attached before the modal markup, so it renders first inside
            // TopForm.
            @__parser.AddParsedSubObject(this.@__BuildControlpopupStartStop());
            
            #line default
            #line hidden
            #line 19 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // The dialog's content_div is fixed at 780 by 580 pixels with overflow hidden, and the
            // iframe fills it at 100% height, so a preview page larger than that scrolls inside
            // the iframe instead of growing the dialog. The close image carries class
            // buttonClosePreviewPopup, which the domready handler finds and binds to
            // closeModalPopUp.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("            \r\n    <div class=\"modalPopup\" id=\"modalPopUpContainer\">\r\n        <div cl" +
                        "ass=\"overlay-decorator\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n    " +
                        "    <div class=\"overlay-wrap\">\r\n            <div class=\"overlay\">\r\n         " +
                        "       <div class=\"dialog-decorator\">\r\n                    <!--&nbsp;-->\r\n  " +
                        "              </div>\r\n                <div class=\"dialog-wrap\">\r\n         " +
                        "               <div class=\"content_div\" style=\"width:780px;height:580px; overflow:" +
                        "hidden\">\r\n                            <div id=\"devicePanel\" style=\"height:100%" +
                        "\">\r\n                                <div class=\"popuptop_div\">\r\n              " +
                        "                        <img src=\"../media/img/Menu/Popups/close.gif\" class=\"button" +
                        "ClosePreviewPopup\" style=\"float:right;cursor:pointer\"/>\r\n                     " +
                        "           </div>\r\n                                <div class=\"inner_div\" st" +
                        "yle=\"height:100%; overflow:hidden\"> \r\n                                    <div " +
                        "id=\"previewIframeContainer\" style=\"height:100%\">\r\n                            " +
                        "             <!--&nbsp;--> <!-- do not remove dummy text -->\r\n                    " +
                        "                </div>\r\n                                </div>\r\n               " +
                        "             </div>\r\n                        </div>\r\n                </div>" +
                        "\r\n            </div>\r\n        </div>\r\n    </div>\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 19 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the CssArea placeholder: three stylesheet links and one inline style
        /// block. Several selectors target elements that appear only in rendered output of other
        /// controls: #alarmListPick and input.alaSelector belong to the alarm table the script also
        /// queries, and .wrpSuperGridNetworkTable belongs to the device grid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlcssContent(System.Web.UI.Control @__ctrl) {
            #line 67 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 67 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // Colours use CSS custom properties with fallbacks, so var(--se-divider, #e6e6e6)
            // still renders a #e6e6e6 border when no theme defines the variable.
            // tr.detail-container matches the RowCssClass given to GenericContainer2,
            // table.optsgroup matches the class given to the actions and timeframes containers,
            // and .itemScroller gives those two lists a 90-pixel scroll area.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/Mod" +
                        "alPopUp.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/cs" +
                        "s/docs.css\" />\r\n    <link rel=\"stylesheet\" href=\"/media/css/styleScrollableG" +
                        "rid.css\" type=\"text/css\" media=\"screen\" />\r\n\r\n    <style media=\"screen\" typ" +
                        "e=\"text/css\">\r\n        #alarmListPick {         \r\n            border: 1px sol" +
                        "id var(--se-divider, #e6e6e6);\r\n            padding: 0px;\r\n        }\r\n\r\n       " +
                        "     #alarmListPick thead tr {\r\n                color: var(--se-background-stan" +
                        "dard-contrast, #333333);\r\n                background-color: var(--se-backgroun" +
                        "d-standard, #f7f7f7);\r\n                font-size: 12px;\r\n                height:" +
                        " 24px;\r\n            }\r\n\r\n                #alarmListPick thead tr th {\r\n       " +
                        "             padding: 0;\r\n                    vertical-align: middle;\r\n         " +
                        "       }\r\n\r\n\r\n\r\n            #alarmListPick tbody td {\r\n                color:" +
                        " var(--se-background-alternative-contrast, #333333);\r\n\t\t        background-col" +
                        "or: var(--se-background-alternative, #ffffff);         \r\n                bo" +
                        "rder-top: 1px solid var(--se-divider, #e6e6e6);\r\n                white-space: no" +
                        "wrap;\r\n\r\n                /* make alarm grid looks like networkgrid */\r\n          " +
                        "      height: 24px;\r\n                padding: 0;\r\n                vertical-al" +
                        "ign: middle;\r\n            }\r\n\r\n                #alarmListPick tbody td.first-ce" +
                        "ll {\r\n                    width:30px;\r\n                }\r\n\r\n                #alar" +
                        "mListPick tbody td.first-cell input.alaSelector {\r\n                    margin" +
                        "-left:6px;\r\n                }\r\n\r\n\r\n        .itemScroller {\r\n            width:" +
                        " 100%;\r\n            height: 90px;\r\n            margin: 0px;\r\n            paddin" +
                        "g: 2px;\r\n            overflow-y: scroll;\r\n            overflow: auto;\r\n        " +
                        "    border: 1px solid #888888;\r\n            background: #FFFFFF;\r\n        }\r\n\r\n " +
                        "       /*Ivo override of networkgrid original width */\r\n        table.wkaData" +
                        "Entry td.wdeRecordDetail .wrpSuperGridNetworkTable {\r\n            width: 100%" +
                        ";\r\n            padding-top: 0;\r\n        }\r\n\r\n        tr.device-alarm-grid-he" +
                        "ad-tr td {\r\n            margin: 0;\r\n            margin-right: 10px;\r\n          " +
                        "  vertical-align:middle;\r\n            padding-top:0 !important;\r\n       " +
                        "     padding-bottom:0 !important;\r\n            font-weight: bold; \r\n        }" +
                        "\r\n\r\n            tr.device-alarm-grid-head-tr td input {\r\n                 " +
                        " margin: 0px !important;\r\n                  margin-left: 10px !important;\r\n" +
                        "                  margin-right: 10px !important;\r\n                 " +
                        " vertical-align:middle;\r\n            }\r\n\r\n            tr.device-alarm-grid-" +
                        "head-tr td span {\r\n                line-height:22px;\r\n            }\r\n\r\n         " +
                        "   tr.device-alarm-grid-head-tr td table#sgnFilterShow_Devices {\r\n            " +
                        "    padding: 0px;\r\n            }\r\n\r\n            tr.device-alarm-grid-head-tr " +
                        "td table#sgnFilterShow_Devices td {\r\n                line-height:22px;\r\n  " +
                        "          }\r\n\r\n        table.wkaDataEntry td.wdeRecordList td {\r\n            " +
                        "max-width: 260px;\r\n            overflow-x: hidden;\r\n            text-overflow" +
                        ": ellipsis;\r\n        } \r\n\r\n        tr.detail-container input[type=checkbox] " +
                        "{\r\n            width: 20px;\r\n            float: left;\r\n            vertical-a" +
                        "lign: middle;\r\n        }\r\n\r\n        tr.detail-container td, div.detail-contain" +
                        "er th {\r\n            line-height: 20px;\r\n        }\r\n\r\n        tr.detail-container" +
                        " img {\r\n            float: left;\r\n        }\r\n\r\n        \r\n        table.wkaDa" +
                        "taEntry td blockquote table.optsgroup table {\r\n            padding: 0px;\r\n  " +
                        "      }\r\n\r\n           #boxAlarmCategoriesList table.filterImageListContainer {" +
                        "\r\n            margin: 0px;\r\n            padding: 0px;\r\n        }\r\n\r\n       " +
                        "     #boxAlarmCategoriesList table.filterImageListContainer td {\r\n            " +
                        "    padding: 0px;\r\n                line-height: 22px;\r\n                padd" +
                        "ing-left:5px;\r\n            }\r\n\r\n    </style>\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 67 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the user control placed between the two scripts of the content area. The second
        /// script reads startUpData.isOffline inside a domready handler, which runs only after the
        /// whole document, including this control's output, has been parsed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_literalpagejsonstartupdata_ascx @__BuildControlLiteralJsStartupData() {
            #line 187 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_literalpagejsonstartupdata_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_literalpagejsonstartupdata_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_literalpagejsonstartupdata_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_literalpagejsonstartupdata_ascx();
            }
            
            #line 187 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.LiteralJsStartupData = @__ctrl;
            
            #line default
            #line hidden
            #line 187 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 187 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "LiteralJsStartupData";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 187 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the message user control at the top of the content area. ExtraCssClass goes
        /// through IAttributeAccessor.SetAttribute rather than a typed property; for a user control
        /// this stores the string actionfeedback in its Attributes collection under that name, and
        /// the control decides what to do with it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generalmessage_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generalmessage_ascx();
            }
            
            #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.GeneralMessage1 = @__ctrl;
            
            #line default
            #line hidden
            #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "GeneralMessage1";
            
            #line default
            #line hidden
            #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 225 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Creates the h5 heading above the category list. Unlike the other builders, it always
        /// constructs with new, passing the tag name, and never consults the object activator, so a
        /// registered service provider has no effect on this element. No text is given here, so it
        /// renders as an empty heading unless its content is set before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlcategoryListTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.categoryListTitle = @__ctrl;
            #line 229 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // TemplateControl ties the element to this page, so relative paths and template-scoped
            // lookups resolve against the page rather than the placeholder it is placed in.
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 229 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "categoryListTitle";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 229 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the Name column of the category list. FieldName binds it to each record's Name,
        /// and DisablingFieldName points at the same Enabled field that the cEnabled checkbox edits
        /// in the detail form. Selectable is turned on. On the client, the domready handler binds
        /// onSelect to the first anchor in every list row, which enables the preview button and
        /// reruns calculateLevel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControlcolName() {
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.colName = @__ctrl;
            
            #line default
            #line hidden
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "colName";
            
            #line default
            #line hidden
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Name";
            
            #line default
            #line hidden
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).DisablingFieldName = "Enabled";
            
            #line default
            #line hidden
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).Selectable = true;
            
            #line default
            #line hidden
            
            #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 252 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the second list column, bound to the record's Icon field with HasHtmlLabel turned
        /// off. It is added to categoryContainer after colName, so it renders as the column to the
        /// right of the name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericliteral_ascx @__BuildControlcolLevel() {
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericliteral_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericliteral_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericliteral_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericliteral_ascx();
            }
            
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.colLevel = @__ctrl;
            
            #line default
            #line hidden
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "colLevel";
            
            #line default
            #line hidden
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Icon";
            
            #line default
            #line hidden
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 272 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the row template of the category list. IdFieldName names Id as the key field of
        /// each record, ShowHeader turns on the header row, and RowDisabledCssClass supplies the
        /// class name disabled for rows the container treats as disabled. The two columns are added
        /// in order, colName then colLevel, between whitespace literals, so swapping the two
        /// builder calls swaps the columns on screen.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlcategoryContainer() {
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.categoryContainer = @__ctrl;
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "categoryContainer";
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // The key field name must match a property of the records bound to this list; Id is
            // also the field that decActions and decTimeframes bind their checkboxes to in the
            // option lists.
            @__ctrl.IdFieldName = "Id";
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ShowHeader = true;
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.RowDisabledCssClass = "disabled";
            
            #line default
            #line hidden
            
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcolName());
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcolLevel());
            
            #line default
            #line hidden
            #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 251 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the list grid inside blockquote#boxAlarmCategoriesList. IsList is true here,
        /// while gGridDetails leaves it at its default and the nested actions and timeframes grids
        /// set it to false. The page script creates clientDataEntry('list') on domready and later
        /// asks it for the current record id when building the preview URL.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__BuildControlgGridCategories() {
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx();
            }
            
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.gGridCategories = @__ctrl;
            
            #line default
            #line hidden
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "gGridCategories";
            
            #line default
            #line hidden
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.IsList = true;
            
            #line default
            #line hidden
            
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcategoryContainer());
            
            #line default
            #line hidden
            #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 231 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the connector user control placed at the top of the detail cell, ahead of
        /// boxDetail. Apart from its ID it receives no settings here, so its behaviour comes from
        /// the control's own defaults.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericclientserverconnector_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericclientserverconnector_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericclientserverconnector_ascx();
            }
            
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.GenericClientServerConnector1 = @__ctrl;
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "GenericClientServerConnector1";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Creates the h5 heading of the detail panel the same way as categoryListTitle: with new,
        /// no activator and no text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldetailsTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.detailsTitle = @__ctrl;
            #line 280 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 280 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "detailsTitle";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 280 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the header item of the detail form. With IsHeader on and no FieldName, it is one
        /// of the two items in GenericContainer2, together with decFilter, that are not bound to a
        /// record field here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControllblName() {
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.lblName = @__ctrl;
            
            #line default
            #line hidden
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).IsHeader = true;
            
            #line default
            #line hidden
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "lblName";
            
            #line default
            #line hidden
            
            #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 291 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the editable text box bound to the Name field, the same field the list column
        /// colName shows. details_onAdd in the page script resets checkboxes but never touches this
        /// box, so starting a new record leaves its text as it was on the client.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictextbox_ascx @__BuildControlcName() {
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictextbox_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictextbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictextbox_ascx();
            }
            
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.cName = @__ctrl;
            
            #line default
            #line hidden
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "cName";
            
            #line default
            #line hidden
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Name";
            
            #line default
            #line hidden
            
            #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 320 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the checkbox bound to Enabled. Span 1, LabelOnTheLeft false and HasHtmlLabel
        /// false match cEscalate exactly. details_onAdd, bound to the toolbar's Add anchor, first
        /// clears every input under table.optsgroup and then sets $('cEnabled').checked to true, so
        /// a new record starts enabled on the client regardless of the previous record.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__BuildControlcEnabled() {
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx();
            }
            
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.cEnabled = @__ctrl;
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "cEnabled";
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Enabled";
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // Selected sets the initial checked state; cEscalate, otherwise configured the same
            // way, leaves it unset.
            @__ctrl.Selected = true;
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = false;
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).Span = ((byte)(1));
            
            #line default
            #line hidden
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).LabelOnTheLeft = false;
            
            #line default
            #line hidden
            
            #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 348 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the checkbox bound to Escalate, set up like cEnabled but without an initial
        /// Selected value. The Add handler in the script still checks it by its static id, so new
        /// records start with Escalate on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__BuildControlcEscalate() {
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx();
            }
            
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.cEscalate = @__ctrl;
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "cEscalate";
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Escalate";
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = false;
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).Span = ((byte)(1));
            
            #line default
            #line hidden
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).LabelOnTheLeft = false;
            
            #line default
            #line hidden
            
            #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 364 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the last item of the detail form, a direct-output control with no FieldName and
        /// no HTML label. Added after cEscalate, it renders as the bottom row of GenericContainer2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericdirectoutput_ascx @__BuildControldecFilter() {
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericdirectoutput_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericdirectoutput_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericdirectoutput_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericdirectoutput_ascx();
            }
            
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.decFilter = @__ctrl;
            
            #line default
            #line hidden
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "decFilter";
            
            #line default
            #line hidden
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 375 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the record detail form. RowCssClass detail-container is the class the CssArea
        /// rules tr.detail-container input[type=checkbox] and tr.detail-container img target,
        /// giving checkboxes a 20-pixel width and floating both checkboxes and images to the left.
        /// Items are added in display order: lblName, cName, cEnabled, cEscalate, decFilter, each
        /// separated by a whitespace literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlGenericContainer2() {
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.GenericContainer2 = @__ctrl;
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "GenericContainer2";
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.RowCssClass = "detail-container";
            
            #line default
            #line hidden
            
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControllblName());
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcName());
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcEnabled());
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlcEscalate());
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControldecFilter());
            
            #line default
            #line hidden
            #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 290 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the grid that shows the selected record's fields. IsList stays at its default
        /// here, in contrast to gGridCategories, and GenericContainer2 is its only control child,
        /// placed between two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__BuildControlgGridDetails() {
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx();
            }
            
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.gGridDetails = @__ctrl;
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "gGridDetails";
            
            #line default
            #line hidden
            
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlGenericContainer2());
            
            #line default
            #line hidden
            #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 278 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Creates the h5 heading above the actions and timeframes table, built like the other
        /// headings with new, no activator and no text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlactionsAndTimeframesTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.actionsAndTimeframesTitle = @__ctrl;
            #line 453 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 453 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "actionsAndTimeframesTitle";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 453 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the label in the first header cell of the actions and timeframes table. That
        /// thead is rendered with display:none, so the label is present in the output but not
        /// visible.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlcolActions() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            #line 460 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.colActions = @__ctrl;
            
            #line default
            #line hidden
            #line 460 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 460 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            // ApplyStyleSheetSkin runs before the ID and any other setting, so skin values from
            // the page's style sheet theme act as defaults that properties set afterwards can
            // override.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            #line 460 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "colActions";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 460 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the label in the second hidden header cell, mirroring colActions. The two header
        /// cells line up with the two 50% body cells that hold gGridActions and gGridTimeFrames.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlcolTimeFrames() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            #line 466 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.colTimeFrames = @__ctrl;
            
            #line default
            #line hidden
            #line 466 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 466 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            #line 466 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "colTimeFrames";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 466 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the checkbox of one action row, bound to the action's Id field. It sits inside
        /// Container11, whose table class is optsgroup, so details_onAdd's $$('table.optsgroup
        /// input') selection finds it and unchecks it when a new record is started.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__BuildControldecActions() {
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx();
            }
            
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.decActions = @__ctrl;
            
            #line default
            #line hidden
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Id";
            
            #line default
            #line hidden
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "decActions";
            
            #line default
            #line hidden
            
            #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 477 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the action name shown next to decActions, bound to Name with an HTML label. It is
        /// the second child of Container13, so the name follows the checkbox.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControltext12() {
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.text12 = @__ctrl;
            
            #line default
            #line hidden
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "text12";
            
            #line default
            #line hidden
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Name";
            
            #line default
            #line hidden
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = true;
            
            #line default
            #line hidden
            
            #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 489 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the inner row for one action: the decActions checkbox, then the text12 name,
        /// separated by whitespace literals. It sets no CSS class of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlContainer13() {
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.Container13 = @__ctrl;
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Container13";
            
            #line default
            #line hidden
            
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControldecActions());
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControltext12());
            
            #line default
            #line hidden
            #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 478 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds a text item whose label is the fixed string dati given here, wrapping Container13
        /// as its child content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControltext11() {
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.text11 = @__ctrl;
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "text11";
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = true;
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).Label = "dati";
            
            #line default
            #line hidden
            
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlContainer13());
            
            #line default
            #line hidden
            #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 469 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the outer container of the actions list with table class optsgroup. Besides the
        /// CSS rule for nested tables inside table.optsgroup, the Add handler's $$('table.optsgroup
        /// input') selection relies on this class to find and clear every action checkbox.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlContainer11() {
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.Container11 = @__ctrl;
            
            #line default
            #line hidden
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Container11";
            
            #line default
            #line hidden
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TableCssClass = "optsgroup";
            
            #line default
            #line hidden
            
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControltext11());
            
            #line default
            #line hidden
            #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 459 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the actions list grid placed in the left itemScroller cell. IsNested true and
        /// IsList false set it apart from the categories list, and MainTableCssClass optsgroup
        /// gives its main table the class the Add handler uses to clear checkboxes. The nesting
        /// runs gGridActions, Container11, text11, Container13, then decActions and text12.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__BuildControlgGridActions() {
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx();
            }
            
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.gGridActions = @__ctrl;
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "gGridActions";
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.MainTableCssClass = "optsgroup";
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.IsNested = true;
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.IsList = false;
            
            #line default
            #line hidden
            
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlContainer11());
            
            #line default
            #line hidden
            #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 474 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the checkbox of one timeframe row, bound to Id like decActions. It sits inside
        /// Container14 and gGridTimeFrames, both carrying optsgroup, so details_onAdd clears it as
        /// well.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__BuildControldecTimeframes() {
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcheckbox_ascx();
            }
            
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.decTimeframes = @__ctrl;
            
            #line default
            #line hidden
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Id";
            
            #line default
            #line hidden
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "decTimeframes";
            
            #line default
            #line hidden
            
            #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 499 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the timeframe name shown beside decTimeframes, bound to Name with an HTML label,
        /// mirroring text12.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControltext14() {
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.text14 = @__ctrl;
            
            #line default
            #line hidden
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "text14";
            
            #line default
            #line hidden
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).FieldName = "Name";
            
            #line default
            #line hidden
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = true;
            
            #line default
            #line hidden
            
            #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 511 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the inner row for one timeframe: checkbox first, then the name, mirroring
        /// Container13 and likewise without a CSS class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlContainer15() {
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.Container15 = @__ctrl;
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Container15";
            
            #line default
            #line hidden
            
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControldecTimeframes());
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControltext14());
            
            #line default
            #line hidden
            #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 500 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the item labelled with the fixed string dati that wraps Container15, the
        /// timeframes counterpart of text11.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__BuildControltext13() {
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_generictext_ascx();
            }
            
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.text13 = @__ctrl;
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "text13";
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).HasHtmlLabel = true;
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((Dalvato.Go.Presentation.Web.UC.GenericItemBase)(@__ctrl)).Label = "dati";
            
            #line default
            #line hidden
            
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlContainer15());
            
            #line default
            #line hidden
            #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 493 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the outer timeframes container with table class optsgroup, mirroring Container11
        /// and serving the same selector in the Add handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__BuildControlContainer14() {
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericcontainer_ascx();
            }
            
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.Container14 = @__ctrl;
            
            #line default
            #line hidden
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "Container14";
            
            #line default
            #line hidden
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TableCssClass = "optsgroup";
            
            #line default
            #line hidden
            
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControltext13());
            
            #line default
            #line hidden
            #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 483 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the timeframes grid placed in the right itemScroller cell, configured like
        /// gGridActions: nested, not a list, main table class optsgroup. The Add handler clears
        /// both option lists only while both keep the optsgroup class, so a change to one grid's
        /// classes affects which checkboxes a new record starts with.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__BuildControlgGridTimeFrames() {
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_genericgrid_ascx();
            }
            
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.gGridTimeFrames = @__ctrl;
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "gGridTimeFrames";
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.MainTableCssClass = "optsgroup";
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.IsNested = true;
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.IsList = false;
            
            #line default
            #line hidden
            
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(this.@__BuildControlContainer14());
            
            #line default
            #line hidden
            #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 498 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Creates the h5 heading above the device and alarm filter table, built like the other
        /// headings with new, no activator and no text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlfiltersTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.filtersTitle = @__ctrl;
            #line 518 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 518 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "filtersTitle";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 518 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the label beside the plain appliesToAllDevices checkbox. That checkbox is raw
        /// markup, not a server control; selectAllDevicesCheckboxClicked checks or clears every
        /// device box from it, and manageDevicesSelection leaves it checked only while no device
        /// checkbox is unchecked.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblColSelectAllDevices() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            #line 520 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.lblColSelectAllDevices = @__ctrl;
            
            #line default
            #line hidden
            #line 520 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 520 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            #line 520 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "lblColSelectAllDevices";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 520 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the literal placed in the right-floating div.filter-container of the devices
        /// header cell. No text is set here, so what it renders depends on Text being assigned
        /// before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralDeviceSearch() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            #line 526 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.literalDeviceSearch = @__ctrl;
            
            #line default
            #line hidden
            #line 526 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 526 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "literalDeviceSearch";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 526 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the label beside the appliesToAllAlarms checkbox. manageAlarmsSelection sets that
        /// checkbox to checked, clears it when any visible alarm row is unchecked, and clears it as
        /// well when no alarm row is visible. For example, two visible rows of which one is
        /// unchecked leave it unchecked, and zero visible rows leave it unchecked too.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControllblColSelectAllAlarms() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            
            #line 534 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.lblColSelectAllAlarms = @__ctrl;
            
            #line default
            #line hidden
            #line 534 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 534 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            
            #line default
            #line hidden
            #line 534 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "lblColSelectAllAlarms";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 534 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the literal in the alarms header cell. On domready the script binds keyup and
        /// change on sgnFilterShow_inpAlarmDescription to redrawAlarms_delayedListing with delays
        /// of 1000 and 500 milliseconds. Each call clears the pending timer before starting a new
        /// one, so typing three characters within a second leads to a single manageAlarmsSelection
        /// run about one second after the last key.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralAlarmSearch() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            #line 540 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.literalAlarmSearch = @__ctrl;
            
            #line default
            #line hidden
            #line 540 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 540 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "literalAlarmSearch";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 540 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the device tree grid in the left cell of the filter table. The script expects its
        /// output inside div.wrpSuperGridNetworkTable, with interface rows tr.hdwInterface and
        /// device rows tr.hdwInterfaceChild, each holding an input.sgnSelector whose id starts with
        /// chkifc_ or chkdev_. On domready the script also sets a flag on the global
        /// mySuperGridNetworkTable and binds click and onselectcompleted handlers to these rows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_networkgridcontrol_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_networkgridcontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_networkgridcontrol_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_networkgridcontrol_ascx();
            }
            
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.NetworksGrid1 = @__ctrl;
            
            #line default
            #line hidden
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "NetworksGrid1";
            
            #line default
            #line hidden
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.Level2CheckedOnOnLine = true;
            
            #line default
            #line hidden
            #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.Level3CheckedOnOnLine = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 548 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the literal in the right cell, beside the device grid, with no text set here. The
        /// CSS and the script expect its output to contain table#alarmListPick with
        /// input.alaSelector checkboxes whose ids start with chkala_ and that carry a
        /// data-device-ids attribute; manageAlarmsSelection reads that attribute to decide which
        /// alarm rows to show.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlltrAlarmTable() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            #line 554 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.ltrAlarmTable = @__ctrl;
            
            #line default
            #line hidden
            #line 554 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 554 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "ltrAlarmTable";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 554 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the anchor the domready handler binds to getDevices. getDevices collects the raw
        /// ids of checked device checkboxes and posts modality=ajax, exec=buildDeviceXML and
        /// deviceSelection to /AlarmsCategoryInvocation.rix with a 5000 ms timeout. The array is
        /// joined by string concatenation, so boxes chkdev_1 and chkdev_2 go out as
        /// deviceSelection=chkdev_1,chkdev_2. The reply becomes the device editor's text and is
        /// reindented.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnGetDevices() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 561 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnGetDevices = @__ctrl;
            
            #line default
            #line hidden
            #line 561 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 561 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnGetDevices";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 561 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds a close anchor in the device-side bottom_div, next to btnGetDevices; the whole
        /// row holding it is rendered with display:none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnCloseDevices() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 567 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnCloseDevices = @__ctrl;
            
            #line default
            #line hidden
            #line 567 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 567 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnCloseDevices";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 567 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds an anchor in the same hidden device-side toolbar; the domready handler finds it
        /// by its static id and binds a click handler to it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnSelectAllDeviceFromList() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 573 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnSelectAllDeviceFromList = @__ctrl;
            
            #line default
            #line hidden
            #line 573 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 573 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnSelectAllDeviceFromList";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 573 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the anchor bound to unselectAllDevicesFromList, which clears every device
        /// checkbox but leaves postSelectedDeviceIds unchanged; that field is refreshed only the
        /// next time manageDevicesSelection runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnUnselectAllDeviceFromList() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 579 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnUnselectAllDeviceFromList = @__ctrl;
            
            #line default
            #line hidden
            #line 579 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 579 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnUnselectAllDeviceFromList";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 579 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds a button input in the hidden device section. The type attribute is set to button,
        /// and an input of that type never submits the form on its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnDeviceSelectAll() {
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputButton)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputButton))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            }
            
            #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnDeviceSelectAll = @__ctrl;
            
            #line default
            #line hidden
            #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "button");
            
            #line default
            #line hidden
            #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnDeviceSelectAll";
            
            #line default
            #line hidden
            #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.Value = "";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 592 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the hidden field holding the device filter text that counts as covering all
        /// devices. checkUniversalDeviceFilter removes every space and newline from the editor text
        /// with cleanFilter, lowercases it and compares it with this field's lowercased value; an
        /// empty editor also counts as universal. As a server control, its Value can be set by the
        /// page and is posted back with the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlallDevicesXml() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputHidden)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputHidden))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            
            #line 597 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.allDevicesXml = @__ctrl;
            
            #line default
            #line hidden
            #line 597 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 597 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            
            #line default
            #line hidden
            #line 597 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "allDevicesXml";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 597 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the anchor bound to getAlarms, the alarm counterpart of getDevices: it posts
        /// exec=buildAlarmXML with the raw ids of checked alarm boxes to the same endpoint and
        /// loads the reply into the alarm editor. When the response URL no longer contains the
        /// request URL, as after a redirect, the script first sends the window to that response
        /// URL.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnGetAlarms() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 604 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnGetAlarms = @__ctrl;
            
            #line default
            #line hidden
            #line 604 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 604 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnGetAlarms";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 604 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the alarm-side close anchor in the hidden bottom_div, mirroring btnCloseDevices.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnCloseAlarms() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 610 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnCloseAlarms = @__ctrl;
            
            #line default
            #line hidden
            #line 610 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 610 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnCloseAlarms";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 610 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the anchor bound to selectAllAlarmsFromList, which checks every alarm checkbox,
        /// including rows hidden by the device selection, without refreshing postSelectedAlarmIds.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnSelectAllAlarmFromList() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 616 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnSelectAllAlarmFromList = @__ctrl;
            
            #line default
            #line hidden
            #line 616 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 616 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnSelectAllAlarmFromList";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 616 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the anchor bound to unselectAllAlarmsFromList, which unchecks every alarm
        /// checkbox and, like its device counterpart, leaves the hidden selection field for
        /// manageAlarmsSelection to update.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnUnselectAllAlarmFromList() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlAnchor)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            }
            
            #line 622 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnUnselectAllAlarmFromList = @__ctrl;
            
            #line default
            #line hidden
            #line 622 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 622 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnUnselectAllAlarmFromList";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 622 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the alarm-side button input, typed button like btnDeviceSelectAll so a click does
        /// not submit the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnAlarmSelectAll() {
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputButton)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputButton))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            }
            
            #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.btnAlarmSelectAll = @__ctrl;
            
            #line default
            #line hidden
            #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "button");
            
            #line default
            #line hidden
            #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "btnAlarmSelectAll";
            
            #line default
            #line hidden
            #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.Value = "";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line 635 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the hidden field checkUniversalAlarmFilter compares against. calculateLevel
        /// combines both checks: universal devices with universal alarms give level 1, universal
        /// devices with filtered alarms 2, filtered devices with universal alarms 3, both filtered
        /// 4. The number is written into the FilterLevel element, and the DeviceImageLevel and
        /// AlarmImageLevel images switch between their All and Filter variants to match.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControlallAlarmsXml() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputHidden)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputHidden))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            
            #line 640 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            this.allAlarmsXml = @__ctrl;
            
            #line default
            #line hidden
            #line 640 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.TemplateControl = this;
            
            #line default
            #line hidden
            #line 640 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            
            #line default
            #line hidden
            #line 640 "TELEVISMerge/Settings/Alarms_Categories.aspx"
            @__ctrl.ID = "allAlarmsXml";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
        /// <summary>
        /// Template body for the ContentArea placeholder, the main working area. It adds, in order,
        /// the main script block, the startup data control, the offline initializer script, the
        /// message control, and then a two-column layout: the category list on the left and, on the
        /// right, the detail form, the actions and timeframes lists, and the device and alarm
        /// filter section with its XML editors. Children render in the order they are added here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
        #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Defines the client behaviour of the content area. On domready it wires toolbar, grid
            // and filter events, turns deviceEditor and alarmEditor into CodeMirror XML editors
            // whose every change reruns calculateLevel, disables the preview button until a
            // category row is selected, and restores checkbox selections. Selections flow through
            // text inputs: manageDevicesSelection and manageAlarmsSelection write comma-separated
            // ids into postSelectedDeviceIds and postSelectedAlarmIds, and when those hold values
            // on domready they are copied into the preSelected fields and applied back to the
            // grids.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script src=\"/script/xmlEditor/codemirror.js\" type=\"text/javascript\"></script>\r" +
                        "\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDA" +
                        "TA[\r\n\r\n        function closeModalPopUp() {\r\n            var filteredBkg = $(" +
                        "\'modalPopUpContainer\');\r\n            filteredBkg.style.display = \'none\';\r\n    " +
                        "        return false;\r\n        }\r\n\r\n        function openModalPopUpDevices(" +
                        "url) {\r\n            $(\'devicePanel\').style.display = \'\';\r\n            $(\'mo" +
                        "dalPopUpContainer\').style.display = \'block\';\r\n\r\n            document.getEleme" +
                        "ntById(\'previewIframeContainer\').innerHTML = \'<iframe id=\"\" width=\"100%\" heig" +
                        "ht=\"100%\" src=\"\' + url + \'\"></iframe>\';\r\n\r\n            return false;\r\n      " +
                        "  }\r\n\r\n        function setDeviceSelection(selected) {\r\n            var device" +
                        "Grid = document.getElement(\'div.wrpSuperGridNetworkTable\');\r\n            var dev" +
                        "ices = document.getElements(\'tr.hdwInterfaceChild input.sgnSelector\', deviceGri" +
                        "d);\r\n            devices.each(function(currentCheckBox) {\r\n                cur" +
                        "rentCheckBox.checked = selected;\r\n            });\r\n        }\r\n\r\n        funct" +
                        "ion setAlarmSelection(selected) {\r\n            var alarmTable = $(\'alarmListPick" +
                        "\');\r\n            var alarms = document.getElements(\'input.alaSelector\', alarmTab" +
                        "le);\r\n            alarms.each(function(currentCheckBox) {\r\n                curre" +
                        "ntCheckBox.checked = selected;\r\n            });\r\n        }\r\n\r\n        function " +
                        "cleanFilter(string) {\r\n            var removedSpaces = string.split(\' \').join(\'" +
                        "\');\r\n            return removedSpaces.replace(new RegExp(\'\\\\n\', \'g\'), \'\');\r\n    " +
                        "        debugger;\r\n        }\r\n\r\n        function checkUniversalAlarmFilter() " +
                        "{\r\n            var currentFilter = cleanFilter(editorAlarms.getCode()).toLowerCa" +
                        "se();\r\n            var universalFilter = $(\'allAlarmsXml\').value.toLowerCase();" +
                        "\r\n            if (currentFilter == universalFilter || currentFilter == \"\")\r\n " +
                        "               return true;\r\n            return false;\r\n        }\r\n\r\n        " +
                        "function checkUniversalDeviceFilter() {\r\n            var currentFilter = clean" +
                        "Filter(editorDevices.getCode()).toLowerCase();\r\n            var universalFilter " +
                        "= $(\'allDevicesXml\').value.toLowerCase();\r\n            if (currentFilter == univ" +
                        "ersalFilter || currentFilter == \"\")\r\n                return true;\r\n            ret" +
                        "urn false;\r\n        }\r\n\r\n        function calculateLevel() {\r\n            var le" +
                        "vel = 0;\r\n            var prefix = \'../media/img/Entities/Items/\';\r\n            var" +
                        " isUniversalDevice = checkUniversalDeviceFilter();\r\n            var isUniversalA" +
                        "larm = checkUniversalAlarmFilter();\r\n            if (isUniversalDevice) {\r\n      " +
                        "          $(\'DeviceImageLevel\').src = prefix + \'CatLevelDevAll.gif\';\r\n" +
                        "                if (isUniversalAlarm) level = 1;\r\n                else level = 2;\r\n            }" +
                        "\r\n            else {\r\n                $(\'DeviceImageLevel\').src = prefix + \'Cat" +
                        "LevelDevFilter.gif\';\r\n                if (isUniversalAlarm) level = 3;\r\n          " +
                        "      else level = 4;\r\n            }\r\n            if (isUniversalAlarm) {\r\n    " +
                        "            $(\'AlarmImageLevel\').src = prefix + \'CatLevelAlaAll.gif\';\r\n         " +
                        "   }\r\n            else {\r\n                $(\'AlarmImageLevel\').src = prefix +" +
                        " \'CatLevelAlaFilter.gif\';\r\n            }\r\n\r\n            $(\'FilterLevel\').innerH" +
                        "TML = level;\r\n        }\r\n\r\n        function unselectAllDevicesFromList()\r\n      " +
                        "  {\r\n            setDeviceSelection(false);\r\n        }\r\n\r\n        function sel" +
                        "ectAllDevicesFromList()\r\n        {\r\n            setDeviceSelection(true);\r\n  " +
                        "      }\r\n\r\n        function selectAllAlarmsFromList()\r\n        {\r\n            s" +
                        "etAlarmSelection(true);\r\n        }\r\n\r\n        function unselectAllAlarmsFromLis" +
                        "t()\r\n        {\r\n            setAlarmSelection(false);\r\n        }\r\n\r\n    \r\n       " +
                        " function getDevices() {\r\n            var deviceGrid = document.getElement(\'div.w" +
                        "rpSuperGridNetworkTable\');\r\n            var devices = document.getElements(\'tr.hd" +
                        "wInterfaceChild input.sgnSelector\', deviceGrid);\r\n            var selectionArray" +
                        " = [];\r\n            devices.each(function(currentCheckBox) {\r\n                if " +
                        "(currentCheckBox.checked)\r\n                    selectionArray.push(currentCheckBo" +
                        "x.id);\r\n            });\r\n\r\n            var postBody = \"modality=ajax\" + \"&exec=bu" +
                        "ildDeviceXML\" + \"&deviceSelection=\" + selectionArray;\r\n            new Request({url" +
                        ":\'/AlarmsCategoryInvocation.rix\',\r\n                onComplete: function (request)" +
                        " {\r\n\t\t\t\t\tif (!this.xhr.responseURL.includes(this.options.url)) {\r\n\t\t\t\t\t\twindo" +
                        "w.location.href = this.xhr.responseURL;\r\n                    }\r\n\r\n              " +
                        "      editorDevices.setCode(request);\r\n                    editorDevices.reind" +
                        "ent();\r\n                    // closeModalPopUp();\r\n                },\r\n           " +
                        "     timeout: 5000\r\n            }).send(postBody);\r\n        }\r\n\r\n        functio" +
                        "n getAlarms() {\r\n            var alarmTable = $(\'alarmListPick\');\r\n            v" +
                        "ar alarms = document.getElements(\'input.alaSelector\', alarmTable);\r\n            v" +
                        "ar selectionArray = [];\r\n            alarms.each(function (currentCheckBox) {\r\n " +
                        "               if (currentCheckBox.checked)\r\n                    selectionArray." +
                        "push(currentCheckBox.id);\r\n            });\r\n            var postBody = \"modalit" +
                        "y=ajax\" + \"&exec=buildAlarmXML\" + \"&alarmSelection=\" + selectionArray;\r\n           " +
                        " new Request({\r\n                url: \'/AlarmsCategoryInvocation.rix\',\r\n            " +
                        "    onComplete: function (request) {\r\n\t\t\t\t\tif (!this.xhr.responseURL.includes(" +
                        "this.options.url)) {\r\n\t\t\t\t\t\twindow.location.href = this.xhr.responseURL;\r\n      " +
                        "              }\r\n\r\n                    editorAlarms.setCode(request);\r\n     " +
                        "               editorAlarms.reindent();\r\n                    // closeModalPopUp" +
                        "();\r\n                },\r\n                timeout: 5000\r\n            }).send(postBo" +
                        "dy);\r\n        }\r\n\r\n        var editorDevices;\r\n        var editorAlarms;\r\n\r\n  " +
                        "      function editorGetCode() {\r\n            var deviceFilterTextArea = $(\'devic" +
                        "eEditor\');\r\n            deviceFilterTextArea.value = editorDevices.getCode();\r\n" +
                        "\r\n            var alarmFilterTextArea = $(\'alarmEditor\');\r\n            alarmFilt" +
                        "erTextArea.value = editorAlarms.getCode();\r\n        }\r\n\r\n        function device" +
                        "EditorSetCode() {\r\n            var deviceFilterTextArea = $(\'deviceEditor\');\r\n     " +
                        "       editorDevices.setCode(deviceFilterTextArea.value);\r\n            editorDev" +
                        "ices.reindent();\r\n        }\r\n\r\n        function alarmEditorSetCode() {\r\n          " +
                        "  var alarmFilterTextArea = $(\'alarmEditor\');\r\n            editorAlarms.setCode(" +
                        "alarmFilterTextArea.value);\r\n            editorAlarms.reindent();\r\n        }\r\n\r\n  " +
                        "      function openPreview() {\r\n            if ($(\'ilbFilterPreview\').hasClass(\'" +
                        "disabled\')) return; // ToolBar1$\r\n            \r\n            var caregoryID = my" +
                        "ClientDataEntry.getRecordID();\r\n            if (caregoryID) {\r\n                va" +
                        "r url = \'/Settings/FilterPreview.aspx\' + \'?categoryID=\' + caregoryID;\r\n         " +
                        "       openModalPopUpDevices(url);\r\n            }\r\n        }\r\n\r\n        function " +
                        "onSelect() {\r\n            enablePreviewButton();\r\n            calculateLevel();\r\n" +
                        "        }\r\n\r\n        function enablePreviewButton()\r\n        {\r\n            va" +
                        "r previewBtn = document.getElement(\'div.wkaToolbarArea td.dosome a.watGenericPrev" +
                        "iew\');\r\n            if (previewBtn)\r\n                previewBtn.removeClass(\'disab" +
                        "led\');\r\n        }\r\n\r\n        function details_onAdd() {\r\n\r\n            unselectAl" +
                        "lDevicesFromList();\r\n            manageDevicesSelection();\r\n\r\n            unsele" +
                        "ctAllAlarmsFromList();\r\n            manageAlarmsSelection();\r\n            \r\n\r\n      " +
                        "      // [ALEX] Unselects checkboxes under \"actions\" and \"timeframes\" lists.\r\n    " +
                        "        var actions = $$(\'table.optsgroup input\');\r\n            actions.each(fu" +
                        "nction(currentCheckBox) {\r\n                currentCheckBox.checked = false;\r\n     " +
                        "       });\r\n\r\n            // [ALEX] By default, selects Enabled and Escalate flags" +
                        ".\r\n            $(\'cEnabled\').checked = true;\r\n            $(\'cEscalate\').checked =" +
                        " true;\r\n        }\r\n\r\n        var myClientDataEntry;\r\n\r\n        window.addEvent(" +
                        "\'domready\', function () {\r\n              \r\n            // alarm filters\r\n          " +
                        "  $(\'sgnFilterShow_inpAlarmDescription\').addEvent(\'keyup\', redrawAlarms_delayedLi" +
                        "sting.pass(1000, this));\r\n            $(\'sgnFilterShow_inpAlarmDescription\').addE" +
                        "vent(\'change\', redrawAlarms_delayedListing.pass(500, this));\r\n            // alarm" +
                        " filters\r\n\r\n            mySuperGridNetworkTable.deviceSelectionTriggersInterfaceAut" +
                        "oCheckWhenAllOfItsDevicesAraChecked = true;\r\n\r\n            var buttonClosePreviewP" +
                        "opup = document.getElement(\'img.buttonClosePreviewPopup\');\r\n            if (bu" +
                        "ttonClosePreviewPopup) {\r\n                buttonClosePreviewPopup.addEvent(\'click" +
                        "\', closeModalPopUp);\r\n            }\r\n\r\n            myClientDataEntry = new clien" +
                        "tDataEntry(\'list\');\r\n\r\n            $(\'deviceEditor\').addEvent(\'change\', device" +
                        "EditorSetCode);\r\n            $(\'alarmEditor\').addEvent(\'change\', alarmEditorSetCod" +
                        "e);\r\n\r\n            $(\'preSelectedDeviceIds\').addEvent(\'change\', preSelectDeviceId" +
                        "sOnGrid);\r\n            $(\'preSelectedAlarmIds\').addEvent(\'change\', preSelectAlarm" +
                        "IdsOnGrid);\r\n\r\n            // attach events on device grid checkbox\r\n            va" +
                        "r deviceGridForEventsAttachment = document.getElement(\'div.wrpSuperGridNetworkTab" +
                        "le\');\r\n            var deviceCheckboxForEventAttachment = document.getElements(\'tr" +
                        ".hdwInterfaceChild input.sgnSelector\', deviceGridForEventsAttachment);\r\n          " +
                        "  deviceCheckboxForEventAttachment.each(function (currentCheckBox) {\r\n            " +
                        "    currentCheckBox.addEvent(\'click\', onDeviceCheckboxClicked);\r\n            });\r\n" +
                        "\r\n            // attach events on interfaces grid row\r\n            var interfaceGri" +
                        "dForEventsAttachment = document.getElement(\'div.wrpSuperGridNetworkTable\');\r\n     " +
                        "       var interfaceGridForEventsAttachment = document.getElements(\'tr.hdwInterfa" +
                        "ce\', deviceGridForEventsAttachment);\r\n            interfaceGridForEventsAttachmen" +
                        "t.each(function (currentCheckBox) {\r\n                currentCheckBox.addEvent(\'on" +
                        "selectcompleted\', onInterfaceCheckboxClicked);\r\n            });\r\n\r\n            // " +
                        "attach events on alarms grid checkbox\r\n            var alarmTableForEventsAttachm" +
                        "ent = $(\'alarmListPick\');\r\n            var alarmsCheckboxForEventAttachment = doc" +
                        "ument.getElements(\'input.alaSelector\', alarmTableForEventsAttachment);\r\n          " +
                        "  alarmsCheckboxForEventAttachment.each(function (currentCheckBox) {\r\n            " +
                        "    currentCheckBox.addEvent(\'click\', onAlarmCheckboxClicked);\r\n            });\r\n" +
                        "\r\n\r\n            if (toolbarIlbSaveForAddEvent = $$(\'a#ilbSave\')[0]) { // $(\'Toolb" +
                        "ar1$ilbSave\')\r\n                toolbarIlbSaveForAddEvent.addEvent(\'click\', editor" +
                        "GetCode);\r\n            }\r\n\r\n            if (toolbarIlbEditForAddEvent = $$(\'a#ilbEd" +
                        "it\')[0]) { // $(\'ToolBar1$ilbEdit\')\r\n                toolbarIlbEditForAddEvent.addEv" +
                        "ent(\'click\', toolbarEditClicked);\r\n            }\r\n\r\n            if (checkboxAppli" +
                        "esToAllDevicesForAddEvent = $(\'appliesToAllDevices\')) {\r\n                checkb" +
                        "oxAppliesToAllDevicesForAddEvent.addEvent(\'click\', selectAllDevicesCheckboxClicke" +
                        "d);\r\n            }\r\n\r\n            if (checkboxAppliesToAllAlarmsForAddEvent = $(" +
                        "\'appliesToAllAlarms\')) {\r\n                checkboxAppliesToAllAlarmsForAddEvent.add" +
                        "Event(\'click\', selectAllAlarmsCheckboxClicked);\r\n            }\r\n\r\n            if " +
                        "(toolbarIlbAddForEvent = $$(\'a#ilbAdd\')[0]) { // $(\'ToolBar1$ilbAdd\')\r\n              " +
                        "  toolbarIlbAddForEvent.addEvent(\'click\', details_onAdd);\r\n            }\r\n\r\n     " +
                        "       // $(\'btnAlarmFromList\').addEvent(\'click\', openModalPopUpAlarms);\r\n          " +
                        "  // $(\'btnDeviceFromList\').addEvent(\'click\', openModalPopUpDevices);\r\n\r\n          " +
                        "  // $(\'modalPopUpContainer\').addEvent(\'click\', closeModalPopUp);\r\n            // $(" +
                        "\'btnCloseDevices\').addEvent(\'click\', closeModalPopUp);\r\n            // $(\'btnClo" +
                        "seAlarms\').addEvent(\'click\', closeModalPopUp);\r\n\r\n            $(\'btnGetDevices\').ad" +
                        "dEvent(\'click\', getDevices);\r\n            $(\'btnGetAlarms\').addEvent(\'click\', getAl" +
                        "arms);\r\n\r\n            // $(\'btnDeviceSelectAll\').addEvent(\'click\', selectAllDevices" +
                        ");\r\n            // $(\'btnAlarmSelectAll\').addEvent(\'click\', selectAllAlarms);\r\n\r\n   " +
                        "         $(\'btnSelectAllDeviceFromList\').addEvent(\'click\', openModalPopUpDevices); " +
                        "//selectAllDevicesFromList);\r\n            $(\'btnUnselectAllDeviceFromList\').addE" +
                        "vent(\'click\', unselectAllDevicesFromList);\r\n            $(\'btnSelectAllAlarmFrom" +
                        "List\').addEvent(\'click\', selectAllAlarmsFromList);\r\n            $(\'btnUnselectAll" +
                        "AlarmFromList\').addEvent(\'click\', unselectAllAlarmsFromList);\r\n\r\n            e" +
                        "ditorDevices = CodeMirror.fromTextArea(\'deviceEditor\', {\r\n                height:" +
                        " \"200px\",\r\n                parserfile: \"parsexml.js\",\r\n                stylesheet:" +
                        " \"/media/css/xmlcolors.css\",\r\n                path: \"/script/xmlEditor/\",\r\n       " +
                        "         continuousScanning: 500,\r\n                onChange: calculateLevel,\r\n  " +
                        "              reindentOnLoad: true,\r\n                lineNumbers: false\r\n        " +
                        "    });\r\n\r\n            editorAlarms = CodeMirror.fromTextArea(\'alarmEditor\', {\r\n  " +
                        "              height: \"200px\",\r\n                parserfile: \"parsexml.js\",\r\n       " +
                        "         stylesheet: \"/media/css/xmlcolors.css\",\r\n                path: \"/script/xm" +
                        "lEditor/\",\r\n                continuousScanning: 500,\r\n                onChange: c" +
                        "alculateLevel,\r\n                reindentOnLoad: true,\r\n                lineNumbers: " +
                        "false\r\n            });\r\n\r\n            var previewBtn = document.getElement(\'div.wk" +
                        "aToolbarArea td.dosome a.watGenericPreview\');\r\n\r\n            if (previewBtn) {" +
                        "\r\n                previewBtn.addClass(\'disabled\');\r\n                previewBtn.addE" +
                        "vent(\'click\', openPreview);\r\n                previewBtn.onclick = function () { retur" +
                        "n false; }\r\n            }\r\n\r\n            for (i = 0; i < myClientDataEntry.cdeRecor" +
                        "dListItemStores.length; i++) {\r\n                var crow = myClientDataEntry.cdeRe" +
                        "cordListItemStores[i].getFirstParentByTag(\'tr\');\r\n\r\n                if (hasClass(cr" +
                        "ow, \'selected\'))\r\n                    enablePreviewButton();\r\n\r\n                var cl" +
                        "nk = crow.getElement(\'a\');\r\n                clnk.addEvent(\'click\', onSelect);\r\n      " +
                        "      }\r\n\r\n            // SHOW SAME GRID AFTER POSTBACK\r\n            // we detect p" +
                        "ostback and in editing state to copy post data to preselected data\r\n            //" +
                        " to align the grid check as was before postback\r\n            var postSelDeviceIds =" +
                        " $(\'postSelectedDeviceIds\').get(\'value\');\r\n            var postSelAlarmIds = $(\'p" +
                        "ostSelectedAlarmIds\').get(\'value\');\r\n\r\n            if (postSelDeviceIds || post" +
                        "SelAlarmIds) {\r\n                $(\'preSelectedDeviceIds\').set(\'value\', postSelDevic" +
                        "eIds);\r\n                $(\'preSelectedAlarmIds\').set(\'value\', postSelAlarmIds);\r\n      " +
                        "          preSelectDeviceIdsOnGrid();\r\n                preSelectAlarmIdsOnGrid();" +
                        "\r\n            }\r\n            else {\r\n                unselectAllDevicesFromList(" +
                        ");\r\n                unselectAllAlarmsFromList();\r\n            }\r\n\r\n            ma" +
                        "nageDevicesSelection();            \r\n            manageAlarmsSelection();\r\n       " +
                        "      \r\n        });\r\n\r\n        function onDeviceCheckboxClicked( e ) {\r\n       " +
                        "     manageDevicesSelection();\r\n            manageAlarmsSelection();\r\n        }" +
                        "\r\n\r\n        function onInterfaceCheckboxClicked(e) {\r\n            manageDevicesS" +
                        "election();\r\n            manageAlarmsSelection();\r\n        }\r\n\r\n        functio" +
                        "n onAlarmCheckboxClicked(checkboxClicked) {\r\n            manageAlarmsSelection" +
                        "();\r\n        }\r\n\r\n        function toolbarEditClicked() {\r\n            manageDe" +
                        "vicesSelection();\r\n            manageAlarmsSelection();\r\n        }\r\n\r\n        func" +
                        "tion selectAllDevicesCheckboxClicked() {\r\n\r\n            var applyToAllDevicesInp" +
                        "ut = document.getElementById(\'appliesToAllDevices\');\r\n\r\n            if (applyToAl" +
                        "lDevicesInput.checked)\r\n                selectAllDevicesFromList();\r\n            e" +
                        "lse\r\n                unselectAllDevicesFromList();\r\n                \r\n            ma" +
                        "nageDevicesSelection();\r\n            manageAlarmsSelection();\r\n        }\r\n\r\n       " +
                        " function selectAllAlarmsCheckboxClicked() {\r\n\r\n            var applyToAllAlarmsC" +
                        "heckbox = document.getElementById(\'appliesToAllAlarms\');\r\n\r\n            if (apply" +
                        "ToAllAlarmsCheckbox.checked)\r\n                selectAllAlarmsFromList();\r\n         " +
                        "   else\r\n                unselectAllAlarmsFromList();\r\n\r\n            manageAlarmsS" +
                        "election();\r\n        }\r\n\r\n        function preSelectDeviceIdsOnGrid() {\r\n\r\n    " +
                        "        var preSelectedDeviceValue = $(\'preSelectedDeviceIds\').value;\r\n          " +
                        "  var preSelectedDeviceArray = preSelectedDeviceValue.split(\',\');\r\n\r\n            va" +
                        "r deviceGrid = document.getElement(\'div.wrpSuperGridNetworkTable\');\r\n            var" +
                        " devices = document.getElements(\'tr.hdwInterfaceChild input.sgnSelector\', deviceGr" +
                        "id);\r\n\r\n            devices.each(function (currentCheckBox) {\r\n\r\n                va" +
                        "r deviceId = utilGetDeviceIdFromCheckboxId(currentCheckBox.id);\r\n\r\n                " +
                        "if (preSelectedDeviceArray.indexOf(deviceId) > -1) {\r\n                    currentCh" +
                        "eckBox.checked = true;\r\n                }\r\n                else {\r\n                " +
                        "    currentCheckBox.checked = false;\r\n                }\r\n            });\r\n\r\n        " +
                        "    manageDevicesSelection();\r\n            manageAlarmsSelection();\r\n        }\r\n\r\n " +
                        "       function preSelectAlarmIdsOnGrid() {\r\n\r\n            var preSelectedAlarmVa" +
                        "lue = $(\'preSelectedAlarmIds\').value;\r\n            var preSelectedAlarmArray = pre" +
                        "SelectedAlarmValue.split(\',\');\r\n\r\n            var alarmTable = $(\'alarmListPick\');" +
                        "\r\n            var alarms = document.getElements(\'input.alaSelector\', alarmTable);" +
                        "\r\n\r\n            alarms.each(function (currentCheckBox) {\r\n\r\n                var al" +
                        "armId = utilGetAlarmIdFromCheckboxId(currentCheckBox.id);\r\n\r\n                if (p" +
                        "reSelectedAlarmArray.indexOf(alarmId) > -1) {\r\n                    currentCheckBox" +
                        ".checked = true;\r\n                }\r\n                else {\r\n                    cu" +
                        "rrentCheckBox.checked = false;\r\n                }\r\n            });\r\n\r\n            m" +
                        "anageDevicesSelection();\r\n            manageAlarmsSelection();\r\n        }\r\n\r\n        " +
                        "function manageDevicesSelection() {\r\n            var deviceGrid = document.getEle" +
                        "ment(\'div.wrpSuperGridNetworkTable\');\r\n            var devices = document.getEle" +
                        "ments(\'tr.hdwInterfaceChild input.sgnSelector\', deviceGrid);\r\n            var in" +
                        "terfaces = document.getElements(\'tr.hdwInterface input.sgnSelector\', deviceGrid);\r" +
                        "\n\r\n            var applyToAllDevicesInput = document.getElementById(\'appliesToAllD" +
                        "evices\');\r\n\r\n            // check all devices and all interfaces\r\n            app" +
                        "lyToAllDevicesInput.checked = true;\r\n            interfaces.each(function (curren" +
                        "tCheckBox) {\r\n\r\n                var interfaceId = utilGetInterfaceIdFromCheckboxId(" +
                        "currentCheckBox.id);\r\n                var interfaceHasDevices = false;\r\n           " +
                        "     for (var i = 0; i < devices.length; i++) {\r\n\r\n                    var deviceI" +
                        "d = utilGetDeviceIdFromCheckboxId(devices[i].id);\r\n                    var device" +
                        "InterfaceId = deviceId.split(\".\")[0];\r\n\r\n                    if (deviceInterface" +
                        "Id == interfaceId) {\r\n                        currentCheckBox.checked = true; // c" +
                        "heck only if device present\r\n                        interfaceHasDevices = true" +
                        ";     //\r\n                    }\r\n                }\r\n\r\n                if (!interface" +
                        "HasDevices)\r\n                    currentCheckBox.checked = false;\r\n              " +
                        "  \r\n                currentCheckBox.set(\'disabled\', \'\'); // fix for offline inte" +
                        "rfaces, that where disabled server side...\r\n            });\r\n\r\n            // s" +
                        "can devices checkbox for unchecking interfaces\r\n            devices.each(function" +
                        " (currentCheckBox) {\r\n                if (!currentCheckBox.checked) {\r\n\r\n           " +
                        "         // uncheck the main flag\r\n                    applyToAllDevicesInput.check" +
                        "ed = false;\r\n\r\n                    // find the interface checkbox to uncheck\r\n    " +
                        "                var deviceId = utilGetDeviceIdFromCheckboxId(currentCheckBox.id);" +
                        "\r\n                    var deviceInterfaceId = deviceId.split(\".\")[0]; \r\n          " +
                        "          for (var i=0; i< interfaces.length; i++)\r\n                    {\r\n     " +
                        "                   var interfaceCheckbox = interfaces[i];\r\n                       " +
                        " var interfaceId = utilGetInterfaceIdFromCheckboxId(interfaceCheckbox.id);\r\n     " +
                        "                   if (deviceInterfaceId == interfaceId)\r\n                       " +
                        "     interfaceCheckbox.checked = false;\r\n                    }\r\n                } " +
                        "\r\n            });\r\n\r\n            // get selected device and populate hidden fiel" +
                        "d\r\n            var selectedDevice = utilGetSelectedDevices();\r\n            $(\'p" +
                        "ostSelectedDeviceIds\').value = selectedDevice.join(\',\');\r\n        }\r\n\r\n        fu" +
                        "nction manageAlarmsSelection() {\r\n            var alarmTable = $(\'alarmListPick\');" +
                        "\r\n            var alarms = document.getElements(\'input.alaSelector\', alarmTable);" +
                        "\r\n\r\n            var selectedDeviceArray = utilGetSelectedDevices();\r\n\r\n           " +
                        " var applyToAllAlarmsCheckbox = document.getElementById(\'appliesToAllAlarms\');\r\n  " +
                        "          var applyToAllAlarmsEnabledIndicatesEditing = !applyToAllAlarmsCheckb" +
                        "ox.disabled;\r\n\r\n            // the next algoritm will set to false if at least o" +
                        "ne alarm is visible and not checked (****)\r\n            applyToAllAlarmsCheckbox" +
                        ".checked = true;\r\n            var noAlarmsVisible = true;\r\n\r\n            var sele" +
                        "ctedAlarmsArrayToFill = [];\r\n\r\n            alarms.each(function (currentCheckBox)" +
                        " {\r\n\r\n                // input --> td --> tr\r\n                var row = currentCheck" +
                        "Box.getParent().getParent();\r\n\r\n                var deviceListCsv = currentChec" +
                        "kBox.attributes[\'data-device-ids\'].value;\r\n                var deviceArray = devic" +
                        "eListCsv.split(\',\');\r\n\r\n                var found = false;\r\n                for (va" +
                        "r i = 0, len = deviceArray.length; i < len; i++) {\r\n                    var device" +
                        "Id = deviceArray[i];\r\n\r\n                    if (selectedDeviceArray.indexOf(deviceI" +
                        "d) > -1) {\r\n                        found = true;\r\n                        break;\r\n   " +
                        "                 }\r\n                }\r\n\r\n                if (found) {\r\n             " +
                        "       noAlarmsVisible = false;\r\n                    row.setStyle(\'display\', \'tab" +
                        "le-row\');\r\n\r\n                    if (currentCheckBox.checked) {\r\n                " +
                        "        var alarmId = utilGetAlarmIdFromCheckboxId(currentCheckBox.id);\r\n         " +
                        "               selectedAlarmsArrayToFill.push(alarmId);\r\n                    }\r\n   " +
                        "                 else\r\n                    {\r\n                        applyToAllA" +
                        "larmsCheckbox.checked = false; //  (****)\r\n                    }\r\n               " +
                        " }\r\n                else {\r\n                    row.setStyle(\'display\', \'none\');\r" +
                        "\n                    currentCheckBox.checked = false;\r\n                }\r\n\r\n   " +
                        "         }); // each\r\n\r\n            // small correction if no alarms are visible" +
                        "\r\n            if (noAlarmsVisible)\r\n                applyToAllAlarmsCheckbox.check" +
                        "ed = false; //  (****)\r\n\r\n            // fill post alarm selected id value\r\n     " +
                        "       $(\'postSelectedAlarmIds\').value = selectedAlarmsArrayToFill.join(\',\');\r\n\r\n " +
                        "           // APPLY ALARM FILTERS BEGIN\r\n            var cdds = $(\'sgnFilterShow_" +
                        "inpAlarmDescription\').get(\'value\').toLowerCase();\r\n            var cdrf = $(\'sgn" +
                        "FilterShow_refAlarmDescription\').get(\'value\').toInt() - 1;\r\n\r\n            var al" +
                        "armGridCaption = $(\'alarmsGridCaption\');\r\n\r\n            if (cdds != \'\') {\r\n    " +
                        "            alarmGridCaption.setStyle(\'display\', \'\');\r\n\r\n                alarms." +
                        "each(function (currentCheckBox) {\r\n                    // input --> td --> tr\r\n " +
                        "                   var crw = currentCheckBox.getParent().getParent();\r\n\r\n       " +
                        "             var mustBeSuppressed = false;\r\n\r\n                    if ($(crw.cells" +
                        "[cdrf]).children[0]) {\r\n                        if (!$(crw.cells[cdrf]).children" +
                        "[0].value.toLowerCase().test(cdds))\r\n                            mustBeSuppressed " +
                        "= true;\r\n                    }\r\n                    else if ((!$(crw.cells[cdrf]).g" +
                        "et(\'text\').toLowerCase().test(cdds))) {\r\n                        mustBeSuppressed " +
                        "= true;\r\n                    }\r\n\r\n                    if (mustBeSuppressed) {\r\n " +
                        "                       crw.setStyle(\'display\', \'none\');\r\n                    } else" +
                        " {\r\n                        // nop; other rows can be invisible for other reason " +
                        "(device selection computed above)\r\n                    }\r\n                });\r\n  " +
                        "          }\r\n            else {\r\n                alarmGridCaption.setStyle(\'displ" +
                        "ay\', \'none\');\r\n            }\r\n\r\n            // APPLY ALARM FILTERS END\r\n        " +
                        "}\r\n\r\n        function utilGetSelectedDevices() {\r\n            var deviceGrid = do" +
                        "cument.getElement(\'div.wrpSuperGridNetworkTable\');\r\n            var devices = doc" +
                        "ument.getElements(\'tr.hdwInterfaceChild input.sgnSelector\', deviceGrid);\r\n        " +
                        "    var selectionArray = [];\r\n            devices.each(function (currentCheckBox)" +
                        " {\r\n                if (currentCheckBox.checked) {\r\n                    var device" +
                        "Id = utilGetDeviceIdFromCheckboxId(currentCheckBox.id);\r\n                    selec" +
                        "tionArray.push(deviceId);\r\n                }\r\n            });\r\n\r\n            retu" +
                        "rn selectionArray;\r\n        }\r\n\r\n        function utilGetDeviceIdFromCheckboxId(c" +
                        "heckboxId) {\r\n            return checkboxId.replace(\'chkdev_\', \'\').replace(\'_\', \':" +
                        "\');\r\n        }\r\n\r\n        function utilGetInterfaceIdFromCheckboxId(checkboxId) {" +
                        "\r\n            return checkboxId.replace(\'chkifc_\', \'\').replace(\'_\', \':\');\r\n       " +
                        " }\r\n\r\n        function utilGetAlarmIdFromCheckboxId(checkboxId) {\r\n            retur" +
                        "n checkboxId.replace(\'chkala_\', \'\');\r\n        }\r\n\r\n\r\n        /*ALARM FILTERS B" +
                        "EGIN */\r\n        function redrawAlarms_delayedListing(delayAlarms) {\r\n            " +
                        "\r\n            timedelayAlarms = delayAlarms || 0; // timeout to handle multiple upda" +
                        "te sequences\r\n            \r\n            if ($chk(this.redrawAlarms_ticket)) { $" +
                        "clear(this.redrawAlarms_ticket); };\r\n            this.redrawAlarms_ticket = redra" +
                        "wAlarms_updateListing.delay(timedelayAlarms, this);\r\n        }\r\n\r\n        function " +
                        "redrawAlarms_updateListing() {\r\n            manageAlarmsSelection(); \r\n        }\r" +
                        "\n        /*ALARM FILTERS END */\r\n\r\n        function hasClass(element, cls) {\r\n    " +
                        "        return (\' \' + element.className + \' \').indexOf(\' \' + cls + \' \') > -1;" +
                        "\r\n        }\r\n\r\n        //]]>\r\n\t</script>\r\n\r\n\r\n     "));
        #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // The startup data control renders between the two scripts; the first script never
            // reads startUpData, and the script that follows reads startUpData.isOffline only on
            // domready.
            __parser.AddParsedSubObject(this.@__BuildControlLiteralJsStartupData());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Passes startUpData.isOffline to offlineNetworkExt.Helpers.initialize once the DOM is
            // ready; both names have to exist as globals by then, or the handler throws and the
            // initializer does not run.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n      <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n          //<" +
                        "![CDATA[\r\n          window.addEvent(\'domready\', function () {\r\n              offl" +
                        "ineNetworkExt.Helpers.initialize(startUpData.isOffline);\r\n          });\r\n      " +
                        "    //]]>\r\n      </script> \r\n\r\n    "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // GeneralMessage1 sits before and outside the data-entry table, so its output appears
            // above both the category list and the detail panel.
            __parser.AddParsedSubObject(this.@__BuildControlGeneralMessage1());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens the outer layout: div#boxSettingsAccountsGroups with 200 pixels of bottom
            // padding, the wkaDataEntry table and a 300-pixel record-list cell. The CSS rule
            // table.wkaDataEntry td.wdeRecordList td caps cells inside that list at 260 pixels and
            // hides overflow with an ellipsis, so long category names are cut off.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsAccountsGroups\" style=\"padding-bottom: 200px\">\r" +
                        "\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td cl" +
                        "ass=\"wdeRecordList\" style=\"width: 300px\">\r\n                    <blockquote id=" +
                        "\"boxAlarmCategoriesList\" class=\"list\" style=\"overflow:hidden\">\r\n                 " +
                        "       "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // The list heading goes inside blockquote#boxAlarmCategoriesList, where the CSS also
            // strips margin and padding from tables with class filterImageListContainer.
            __parser.AddParsedSubObject(this.@__BuildControlcategoryListTitle());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Adds the category list. On domready the script walks
            // myClientDataEntry.cdeRecordListItemStores, takes each store's parent tr, enables the
            // preview button when that row has class selected, and binds onSelect to the row's
            // first anchor. hasClass pads both sides with spaces, so className 'row selected'
            // contains ' selected ' and matches, while 'unselected' does not.
            __parser.AddParsedSubObject(this.@__BuildControlgGridCategories());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Closes the list cell and opens td.wdeRecordDetail; the CSS override giving
            // .wrpSuperGridNetworkTable full width and no top padding applies only to the device
            // grid inside this detail cell.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n                " +
                        "<td class=\"wdeRecordDetail\">\r\n                    "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlGenericClientServerConnector1());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // blockquote#boxDetail with class detail wraps every detail section that follows: the
            // record form, the actions and timeframes table and the filter table, all closed at
            // the end of this template.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxDetail\" class=\"detail\">\r\n          " +
                        "              "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControldetailsTitle());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Adds the record form. details_onAdd resets part of it on the client when a new
            // record is started: cEnabled and cEscalate become checked, while the name box is left
            // as it was.
            __parser.AddParsedSubObject(this.@__BuildControlgGridDetails());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlactionsAndTimeframesTitle());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens the actions and timeframes table. Its thead is hidden with display:none, so
            // colActions and colTimeFrames render but stay invisible while still giving the table
            // two columns.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <table width=\"100%\" style=\"padding:2px;\">\r\n      " +
                        "                      <thead style=\"display:none\">\r\n                         " +
                        "       <tr>\r\n                                    <th>\r\n                        " +
                        "                "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlcolActions());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </th>\r\n                                 " +
                        "   <th>\r\n                                        "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlcolTimeFrames());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens the body row: each list sits in a 50% cell inside div.itemScroller, which the
            // CSS fixes at 90 pixels high with automatic overflow, so a list taller than that
            // scrolls inside its cell instead of stretching the page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </th>\r\n" +
                        "                                </tr>\r\n                            </thead>\r\n         " +
                        "                   <tbody>\r\n                                <tr>\r\n        " +
                        "                            <td style=\"width: 50%\">\r\n                       " +
                        "                 <div class=\"itemScroller\">\r\n                                 " +
                        "           "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // gGridActions goes in the left cell and gGridTimeFrames in the right, matching the
            // left-to-right order of the hidden header labels.
            __parser.AddParsedSubObject(this.@__BuildControlgGridActions());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                             " +
                        "       </td>\r\n                                    <td style=\"width: 50%\">\r" +
                        "\n                                        <div class=\"itemScroller\">\r\n           " +
                        "                                 "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlgGridTimeFrames());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                             " +
                        "       </td>\r\n                                </tr>\r\n                 " +
                        "           </tbody>\r\n                        </table>\r\n                 " +
                        "       "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlfiltersTitle());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens the filter table with header row tr.device-alarm-grid-head-tr and the raw
            // appliesToAllDevices checkbox. Being plain markup, it has no server control behind
            // it; its checked state is recomputed by manageDevicesSelection every time that
            // function runs, so a manual click is overridden by the actual device states.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <table width=\"100%\" style=\"padding:4px;\"> \r\n  " +
                        "                          <tbody>\r\n                                <tr class=" +
                        "\"device-alarm-grid-head-tr\">\r\n                                    <td>\r\n   " +
                        "                                     <input type=\"checkbox\" id=\"appliesToAllD" +
                        "evices\" name=\"appliesToAllDevices\"/>\r\n                                       " +
                        " "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControllblColSelectAllDevices());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                         \r\n                                        " +
                        "<div style=\"float:right;display:inline-block\" class=\"filter-container\">\r\n      " +
                        "                                      "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlliteralDeviceSearch());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Closes the device header cell and opens the alarm one with its own raw
            // appliesToAllAlarms checkbox; selectAllAlarmsCheckboxClicked checks or unchecks every
            // alarm from it and then lets manageAlarmsSelection recompute its state from the
            // visible rows.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                   </td>\r\n                                    <td>\r\n     " +
                        "                                   <input type=\"checkbox\" id=\"appliesToAllAla" +
                        "rms\" name=\"appliesToAllAlarms\"/>\r\n                                       " +
                        " "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControllblColSelectAllAlarms());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n                                        <div style=\"float:right;display" +
                        ":inline-block\">\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlliteralAlarmSearch());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens the second row: device grid on the left, alarm table on the right. The left
            // side drives the right, because manageAlarmsSelection hides alarm rows according to
            // which devices are checked.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                   </td>\r\n                                </tr> \r\n       " +
                        "                         <tr>\r\n                                    <td>\r\n   " +
                        "                                     "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // manageDevicesSelection first checks appliesToAllDevices, then checks each interface
            // that has a device whose id, taken before the first dot, equals the interface id,
            // unchecks those without devices, and re-enables every interface box. Any unchecked
            // device then clears appliesToAllDevices and its interface. Example: chkifc_12 with
            // chkdev_12.4 checked and chkdev_12.5 unchecked ends with interface 12 unchecked.
            // Finally the checked device ids, here 12.4, go into postSelectedDeviceIds.
            __parser.AddParsedSubObject(this.@__BuildControlNetworksGrid1());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    </td>\r\n                                 " +
                        "   <td> \r\n                                        "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // manageAlarmsSelection shows an alarm row only when its data-device-ids list shares
            // an id with the checked devices; other rows are hidden and unchecked. Visible checked
            // alarm ids go into postSelectedAlarmIds. Example: rows listing 12.4 and 12.5,13.1
            // with only device 12.4 checked leave the second row hidden and unchecked. A non-empty
            // text filter then hides further rows whose cell in the chosen column does not match;
            // the column is counted from 1, so a reference value of 3 selects cells[2].
            __parser.AddParsedSubObject(this.@__BuildControlltrAlarmTable());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Opens a row rendered with display:none that holds the editing tools: fetch and close
            // anchors, select buttons, the pre and post selection text inputs and the XML editors.
            // Though hidden from view, its inputs and text areas are still posted with the form.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n                                    </td>\r\n                             " +
                        "   </tr>\r\n                                <tr style=\"display:none\">\r\n      " +
                        "                              <td>\r\n                                  " +
                        "       <div class=\"bottom_div\">\r\n                                           " +
                        " "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnGetDevices());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnCloseDevices());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnSelectAllDeviceFromList());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnUnselectAllDeviceFromList());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // preSelectedDeviceIds and postSelectedDeviceIds are plain text inputs. When
            // postSelectedDeviceIds holds a value on domready, the handler copies it into the pre
            // field and calls preSelectDeviceIdsOnGrid directly, because setting a value from
            // script fires no change event. That function splits on commas and checks only the
            // listed devices; an empty value splits into a single empty string, so every device
            // ends unchecked.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                       <div>\r\n                                           " +
                        " <input type=\"text\" name=\"preSelectedDeviceIds\" id=\"preSelectedDeviceIds\" sty" +
                        "le=\"width:100%;\" /><br />\r\n                                            <inp" +
                        "ut type=\"text\" name=\"postSelectedDeviceIds\" id=\"postSelectedDeviceIds\" style" +
                        "=\"width:100%;\"/><br />\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnDeviceSelectAll());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlallDevicesXml());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // The device editor text area starts with an empty interface element wrapping an empty
            // device element; on domready CodeMirror replaces it with a 200-pixel editor.
            // editorGetCode, bound to the Save anchor, copies each editor's text back into its
            // text area so the posted form carries the edited XML, and a change event on a text
            // area copies its value the other way.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                       <div style=\"border: 1px solid #999; padding: 0px; back" +
                        "ground-color: #FFF\">\r\n                                            <textarea" +
                        " name=\"deviceEditor\" id=\"deviceEditor\" cols=\"30\" rows=\"80\">&lt;interface&gt;&l" +
                        "t;device/&gt;&lt;/interface&gt;</textarea>\r\n                                  " +
                        "      </div>\r\n                                    </td>\r\n                     " +
                        "               <td style=\"width: 50%\">\r\n                                     " +
                        "   <div class=\"bottom_div\">\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnGetAlarms());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnCloseAlarms());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnSelectAllAlarmFromList());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnUnselectAllAlarmFromList());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // Alarm-side selection inputs. preSelectAlarmIdsOnGrid removes the chkala_ prefix from
            // each checkbox id and looks it up in the comma-separated list, so chkala_17 is
            // checked when the field holds 5,17 and unchecked when it holds 5,170.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                       <div>\r\n                                           " +
                        " <input type=\"text\" name=\"preSelectedAlarmIds\" id=\"preSelectedAlarmIds\" style" +
                        "=\"width:100%;\" /><br />\r\n                                            <input" +
                        " type=\"text\" name=\"postSelectedAlarmIds\" id=\"postSelectedAlarmIds\" style=\"wi" +
                        "dth:100%;\" /><br />\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlbtnAlarmSelectAll());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            __parser.AddParsedSubObject(this.@__BuildControlallAlarmsXml());
            
            #line 19 "TELEVISMerge/WorkingArea/Temp/mt_/6d99d640/3168ce9/App_Web_settings_alarms_categories.aspx.cdcab7d2.vlktr1l7.cs"
            // The alarm editor starts with an empty resource element. cleanFilter removes every
            // space and newline before comparison, so a reindented editor text spread over several
            // rows still compares equal to the same text written on one row. The closing tags end
            // the filter table, boxDetail, the detail cell and the outer layout.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                 " +
                        "                       <div style=\"border: 1px solid #999; padding: 0px; back" +
                        "ground-color: #FFF\">\r\n                                            <textarea" +
                        " name=\"alarmEditor\" id=\"alarmEditor\" cols=\"30\" rows=\"80\">&lt;resource/&gt;</tex" +
                        "tarea>\r\n                                        </div>\r\n                       " +
                        "             </td>\r\n                                </tr>\r\n              " +
                        "              </tbody>\r\n                        </table>\r\n               " +
                        "     </blockquote>\r\n                </td>\r\n            </tr>\r\n        </tabl" +
                        "e>\r\n    </div>\r\n"));
        }
        
        #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the alarms settings sub-tab menu user control for the SubtabsArea template; apart
        /// from its ID it receives no settings here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_subtabmenusettingsalarms_ascx @__BuildControlSubtabMenuSettingsAlarms1() {
            #line 19 "settings_Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_subtabmenusettingsalarms_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_subtabmenusettingsalarms_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_subtabmenusettingsalarms_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_subtabmenusettingsalarms_ascx();
            }
            
            #line 19 "settings_Alarms_Categories.aspx"
            this.SubtabMenuSettingsAlarms1 = @__ctrl;
            
            #line default
            #line hidden
            #line 19 "settings_Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 19 "settings_Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "SubtabMenuSettingsAlarms1";
            
            #line default
            #line hidden
            return @__ctrl;
        }

        #line 10 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the SubtabsArea placeholder, holding only the sub-tab menu between
        /// whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            #line 17 "settings_Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 17 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 17 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlSubtabMenuSettingsAlarms1());
            
            #line default
            #line hidden
            #line 17 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 17 "settings_Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the page title user control for the PageTitleArea template, again with nothing
        /// set but its ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            #line 21 "settings_Alarms_Categories.aspx"
            Dalvato.Go.Presentation.Web.UC.uc_pagetitle_ascx @__ctrl;
            
            #line default
            #line hidden
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((Dalvato.Go.Presentation.Web.UC.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(Dalvato.Go.Presentation.Web.UC.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new Dalvato.Go.Presentation.Web.UC.uc_pagetitle_ascx();
            }
            
            #line 21 "settings_Alarms_Categories.aspx"
            this.PageTitle1 = @__ctrl;
            
            #line default
            #line hidden
            #line 21 "settings_Alarms_Categories.aspx"
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            
            #line default
            #line hidden
            #line 21 "settings_Alarms_Categories.aspx"
            ((System.Web.UI.Control)(@__ctrl)).ID = "PageTitle1";
            
            #line default
            #line hidden
            return @__ctrl;
        }

        #line 21 "settings_Alarms_Categories.aspx"
        
        #line default
        #line hidden
        
        /// <summary>
        /// Template body for the PageTitleArea placeholder, holding the title control alone between
        /// whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            #line 21 "settings_Alarms_Categories.aspx"
            
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 21 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 21 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlPageTitle1());
            
            #line default
            #line hidden
            #line 21 "settings_Alarms_Categories.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line 21 "settings_Alarms_Categories.aspx"
        
        #line default
        #line hidden

        /// <summary>
        /// Sets page-level options and registers one content template per master-page placeholder.
        /// The templates are only registered here; their builder methods run when the master page
        /// instantiates them later in the request, so base-class fields such as ToolBar1 or
        /// gGridCategories stay null until then.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(settings_alarms_categories_aspx __ctrl) {
        

#line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
#line default
#line hidden
            
        #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        // MasterPageFile may only be set before or during PreInit; this method runs from
        // FrameworkInitialize, which comes earlier in the request, so the assignment is allowed
        // here.
        __ctrl.MasterPageFile = "~/WorkingArea.master";
        
        #line default
        #line hidden
        
        #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        // Static client IDs make each control's rendered id equal its server ID, with no
        // naming-container prefix. Script lookups such as $('btnGetDevices'), $('allAlarmsXml')
        // and $('cEnabled') depend on that, and switching to another mode would break them.
        __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
        
        #line default
        #line hidden
        
        #line 1 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        // InitializeCulture is called while the page is being set up, before any template content
        // is built, so an override can set the request culture before controls render text.
        this.InitializeCulture();
        
        #line default
        #line hidden
        // Each key must match the ID of a ContentPlaceHolder in WorkingArea.master; a key with no
        // matching placeholder makes the framework throw when the master page is applied.
        // Registration order does not set rendering order: each template appears wherever its
        // placeholder sits in the master layout.
        this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
        this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
        this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
        this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlcssContent)));
        // ContentArea maps to the largest template, which builds most of the controls the base
        // class refers to.
        this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
        this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
        this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        
        #line default
        #line hidden
        // With a master page, only content templates may carry markup at the top level of the
        // page; any other direct child must be whitespace, and the six literals added below are
        // line breaks only.
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        
        #line 666 "TELEVISMerge/Settings/Alarms_Categories.aspx"
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line default
        #line hidden
        }

        /// <summary>
        /// Prepares the page before the request lifecycle starts: base setup first, then the
        /// control tree and master page settings, then the file dependencies computed in the
        /// constructor, and finally the request validation mode.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Passing this as the target means MasterPageFile, ClientIDMode and the content
            // templates are set on this very instance.
            this.__BuildControlTree(this);
            // Reads the static list filled by the first constructor; every instance is constructed
            // before this call, so the list is already present here.
            this.AddWrappedFileDependencies(ASP.settings_alarms_categories_aspx.@__fileDependencies);
            // With validation disabled for this page, posted values such as the deviceEditor and
            // alarmEditor text, which consist of angle-bracket XML tags, are not rejected by the
            // framework's request validation check.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
        }

        /// <summary>
        /// Returns a fixed constant; the framework reads this as the hash of the page's control
        /// hierarchy, so every instance of this page reports the same number.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 2144430093;
        }

        /// <summary>
        /// Entry point the runtime calls for each request; it adds nothing to the base
        /// implementation, which runs FrameworkInitialize and then the page lifecycle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
