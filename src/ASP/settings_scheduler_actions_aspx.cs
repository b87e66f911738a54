/*
 * Builds the control tree for the scheduled-actions settings page and serves it as a session-aware
 * HTTP handler. The constructor stores the page's file dependencies once per type in two static
 * fields. FrameworkInitialize then runs __BuildControlTree, which sets the master page and
 * registers seven content templates. Each template is a __BuildControl method that appends literal
 * HTML and calls smaller builders in document order. Each builder creates one control, stores it
 * in an inherited field and copies its markup settings. The CssArea template also carries the
 * browser script that keeps the device grid, the select-all checkbox and the cFilters XML in step.
 */
namespace ASP {
    #line 1 "settings_scheduler_actions_aspx.cs"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Dalvato.General.Library.Log;
    using Dalvato.General.Library.Text;
    using Dalvato.General.Library.Xml;
    using Dalvato.Go.Backend.BusinessLogic.IFace;
    using Dalvato.Go.Backend.Shared.Communication;
    using Dalvato.Go.Backend.Shared.ConfigFileUpdate;
    using Dalvato.Go.Backend.Shared.DataModel;
    using Dalvato.Go.Backend.Shared.Network;
    using Dalvato.Go.Presentation.Web;
    using Dalvato.Go.Presentation.Web.UC;
    
    
    /// <summary>
    /// Derives from Scheduler_Actions, which declares every control field the builders below
    /// assign; an assignment such as this.ToolBar1 only compiles because the base class has that
    /// member. IRequiresSessionState is a marker interface that gives the handler read-write
    /// session state, and IHttpHandler is met through ProcessRequest. A new instance serves each
    /// request, while the two static fields are shared by every instance in the application domain.
    /// </summary>
    public class settings_scheduler_actions_aspx : Dalvato.Go.Presentation.Web.Settings.Scheduler_Actions, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has filled __fileDependencies. It is read and
        /// written without a lock, so instances built at the same moment before it flips may each
        /// rebuild the dependency object from the same fixed list of paths.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returns, and FrameworkInitialize passes it
        /// back unchanged to AddWrappedFileDependencies. The page never inspects it, so it stays
        /// typed as object.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for every request's page instance. AppRelativeVirtualPath is set on each instance,
        /// but the dependency block runs only while __initialized is false, which in practice means
        /// only the first instance, or the first few if several are constructed at once. The
        /// constructor always finishes before FrameworkInitialize can run, so the static field is
        /// filled by the time that method reads it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_scheduler_actions_aspx() {
            string[] dependencies;
            // Virtual path of the markup this class represents. It must match entry 10 of the
            // dependency list below, which names the same file.
            this.AppRelativeVirtualPath = "~/Settings/Scheduler_Actions.aspx";
            if ((global::ASP.settings_scheduler_actions_aspx.@__initialized == false)) {
                // Holds 25 slots, indices 0 to 24: the page's own markup, the WorkingArea master
                // and the user controls used by this page and by the master. Each path is a file
                // whose change makes ASP.NET rebuild this page. Adding a dependency means
                // enlarging the array as well as adding an index, because writing dependencies[25]
                // into a 25-slot array throws IndexOutOfRangeException.
                dependencies = new string[25];
                dependencies[0] = "~/UC/NetworkGridControl.ascx";
                dependencies[1] = "~/UC/PopupFilterAdaptive.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[4] = "~/UC/GenericContainer.ascx";
                dependencies[5] = "~/UC/GenericDirectOutput.ascx";
                dependencies[6] = "~/UC/GenericRadio.ascx";
                dependencies[7] = "~/UC/MngLevSub.ascx";
                dependencies[8] = "~/UC/GenericText.ascx";
                dependencies[9] = "~/UC/GenericSelect.ascx";
                dependencies[10] = "~/Settings/Scheduler_Actions.aspx";
                dependencies[11] = "~/UC/SubtabItem.ascx";
                dependencies[12] = "~/UC/WebApiStats.ascx";
                dependencies[13] = "~/UC/GeneralMessage.ascx";
                dependencies[14] = "~/UC/PageTitle.ascx";
                dependencies[15] = "~/UC/LiteralPageJsonStartupData.ascx";
                dependencies[16] = "~/UC/GenericLiteral.ascx";
                dependencies[17] = "~/WorkingArea.master";
                dependencies[18] = "~/UC/SubtabMenuScheduler.ascx";
                dependencies[19] = "~/UC/MenuGeneral.ascx";
                dependencies[20] = "~/UC/GenericTextArea.ascx";
                dependencies[21] = "~/UC/GenericGrid.ascx";
                dependencies[22] = "~/UC/GenericTextBox.ascx";
                dependencies[23] = "~/UC/GenericCheckBox.ascx";
                dependencies[24] = "~/UC/PopupGenericFrame.ascx";
                // Converted once and then cached in the static field, so every later instance
                // reuses the same object in FrameworkInitialize instead of converting the path
                // list again.
                global::ASP.settings_scheduler_actions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Flipped only after the assignment above, so an instance that later reads true on
                // this thread finds the dependency object already stored.
                global::ASP.settings_scheduler_actions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile. The explicit cast throws InvalidCastException if
        /// Context.Profile holds another type, and returns null when it is null, so a caller must
        /// expect either outcome if profiles are not set up for DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to this request's application object as the site's global_asax class. The
        /// cast follows the same rules as Profile: it throws for a different type and passes null
        /// through.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template for the master's ScriptArea placeholder: one literal holding two script tags.
        /// The CssArea script builds a recipientsValidation.Validator, and the ContentArea script
        /// calls offlineNetworkExt.Helpers. Both calls run inside domready handlers, which fire
        /// only after the document's synchronous scripts have run, so the order of these tags
        /// against the inline scripts does not matter as long as they load synchronously.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            // The master hands in its content container as a plain Control.
            // IParserAccessor.AddParsedSubObject appends to that control's children, so literals
            // and controls render in the order they are added here.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 11 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/offlinenetw" +
                        "orks.js\"></script> \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/" +
                        "js/recipientsValidation.js\"></script>\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the toolbar user control for ToolbarArea. When HttpRuntime.WebObjectActivator is
        /// set, the instance comes from that service provider. A null result is kept as-is and
        /// makes InitializeAsUserControl throw NullReferenceException, and an object of another
        /// type fails the cast with InvalidCastException. Without an activator, the control is
        /// constructed directly. Every user-control and web-control builder below makes the same
        /// choice.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_toolbar_ascx @__BuildControlToolBar1() {
            global::uc_toolbar_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::uc_toolbar_ascx();
            }
            // Stored in the inherited field before it is initialized, so the page class holds the
            // very instance that ends up in the tree. If the builder is not called, this field
            // stays null.
            this.ToolBar1 = @__ctrl;
            // Binds the user control to this page before any property is set. Every user-control
            // builder in this class does this before it assigns properties.
            @__ctrl.InitializeAsUserControl(this.Page);
            // The CssArea script looks up an element with id 'ToolBar1$ilbSave' to run
            // updateXmlFilter when save is clicked. If this ID changes, that lookup returns
            // nothing, the guarding if skips the handler, and saving would keep a stale cFilters
            // value without any error.
            @__ctrl.ID = "ToolBar1";
            
            #line 24 "settings_scheduler_actions_aspx.aspx"
            // Only three toolbar switches are set from markup: PageEditCommandsVisible,
            // RecordEditCommandsVisible and FilterPreviewVisible. Any other toolbar option keeps
            // the control's own default value.
            @__ctrl.PageEditCommandsVisible = true;
            
            #line default
            #line hidden
            
            #line 25 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RecordEditCommandsVisible = true;
            
            #line default
            #line hidden
            
            #line 33 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FilterPreviewVisible = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for ToolbarArea: whitespace, the toolbar, then a newline. The toolbar builder
        /// is called from inside this method, so the toolbar exists only once the master
        /// instantiates this template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 23 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 24 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlToolBar1());
            
            #line default
            #line hidden
            
            #line 33 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the adaptive filter popup control that opens TopForm. Only its ID is set here,
        /// so its behaviour comes from the control itself. adaptiveFilter.js is one of the scripts
        /// loaded in CssArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_popupfilteradaptive_ascx @__BuildControladaptiveFilter() {
            global::uc_popupfilteradaptive_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_popupfilteradaptive_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_popupfilteradaptive_ascx))));
            }
            else {
                @__ctrl = new global::uc_popupfilteradaptive_ascx();
            }
            this.adaptiveFilter = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "adaptiveFilter";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the generic frame popup that closes TopForm, placed after the static preview
        /// dialog. Like adaptiveFilter, it gets nothing but an ID from this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_popupgenericframe_ascx @__BuildControlpopupGenericFrame() {
            global::uc_popupgenericframe_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_popupgenericframe_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_popupgenericframe_ascx))));
            }
            else {
                @__ctrl = new global::uc_popupgenericframe_ascx();
            }
            this.popupGenericFrame = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "popupGenericFrame";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for TopForm. Children are added in this order: adaptive filter, the static
        /// preview dialog markup, then the generic frame popup. Because the dialog is plain markup,
        /// it cannot be reached as a server control field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 36 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 40 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControladaptiveFilter());
            
            #line default
            #line hidden
            
            #line 41 "settings_scheduler_actions_aspx.aspx"
            // Static markup for the filter-preview dialog. openModalPopUpDevices shows
            // devicePanel, sets modalPopUpContainerPreview to display block and replaces the inner
            // HTML of previewIframeContainer with an iframe for the given URL. closeModalPopUp
            // sets the container back to display none. The close image is found through its
            // buttonClosePreviewPopup class at domready. These ids and that class are the script's
            // only link to the dialog, so renaming one breaks the popup.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
    <div class=""modalPopup"" id=""modalPopUpContainerPreview"">
        <div class=""overlay-decorator"">
            <!--&nbsp;-->
        </div>
        <div class=""overlay-wrap"">
            <div class=""overlay"">
                <div class=""dialog-decorator"">
                    <!--&nbsp;-->
                </div>
                <div class=""dialog-wrap"">
                        <div class=""content_div"" style=""width:780px;height:580px; overflow:hidden"">
                            <div id=""devicePanel"" style=""height:100%"">
                                <div class=""popuptop_div"">
                                      <img src=""../media/img/Menu/Popups/close.gif"" class=""buttonClosePreviewPopup"" style=""float:right;cursor:pointer""/>
                                </div>
                                <div class=""inner_div"" style=""height:100%; overflow:hidden""> 
                                    <div id=""previewIframeContainer"" style=""height:100%"">
                                         <!--&nbsp;--> <!-- do not remove dummy text -->
                                    </div>
                                </div>
                            </div>
                        </div>
                </div>
            </div>
        </div>
    </div>
    "));
            
            #line default
            #line hidden
            
            #line 73 "settings_scheduler_actions_aspx.aspx"
            // openPreview drives the dialog above. It returns at once while #ilbFilterPreview has
            // the class disabled. Otherwise it reads the selected record id from
            // myClientDataEntry.getRecordID and, only when that id is truthy, opens
            // /Settings/FilterPreview.aspx?scheduledActionID= plus the id, for example ...=12. At
            // domready the a.watGenericPreview link gets the class disabled and an onclick that
            // returns false, so the anchor never navigates. enablePreviewButton later removes that
            // class.
            @__parser.AddParsedSubObject(this.@__BuildControlpopupGenericFrame());
            
            #line default
            #line hidden
            
            #line 74 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates an empty Literal that closes CssArea, after the stylesheet links and the inline
        /// script. Whatever Text the page class assigns before rendering appears at that point.
        /// Because this is a plain web control, it gets TemplateControl instead of
        /// InitializeAsUserControl.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControltreeviewCSSLink() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.treeviewCSSLink = @__ctrl;
            // Records this page as the control's owning template. The user controls get this link
            // through InitializeAsUserControl, so only the plain controls set it directly.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "treeviewCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for CssArea: one large literal with four script includes, six stylesheet links
        /// and the page's inline script, then the treeviewCSSLink literal. The inline script holds
        /// all client-side logic for the preview button, device selection, select-all and the
        /// cFilters XML. Each part is described at the controls it touches.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlcssContent(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 77 "settings_scheduler_actions_aspx.aspx"
            // The domready handler wires everything once. It sets up mailValidator on
            // cExportEmailRecipients, hides cProfiles when startUpData.isOffline is set, and
            // attaches change on cPreSelectedDeviceIds. It then hooks every device checkbox click,
            // every interface row's onselectcompleted, the select-all box, the save link and the
            // preview controls. Finally it clears every device checkbox, recomputes the derived
            // states and reapplies cPreSelectedDeviceIds. Each user change calls
            // manageDevicesSelection before updateXmlFilter, because the XML reads the interface
            // states that manageDevicesSelection sets.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/datepicker.js\"></script>\r\n\r\n" +
                        "    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/jxlib.js\"></script>\r\n\r\n" +
                        "    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/actionscheduler.js\"></script>\r\n\r\n" +
                        "    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/adaptiveFilter.js\"></script>\r\n\r\n" +
                        "    <link rel=\"stylesheet\" href=\"/media/css/styleScrollableGrid.css\" type=\"text/css\" media=\"screen\" />\r\n" +
                        "    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/modalpopup.css\" />\r\n" +
                        "    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/jxt/ie7.css\" />\r\n" +
                        "    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/datepicker_vista.css\" />\r\n" +
                        "    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/jxt/jxtheme.css\" />\r\n" +
                        "    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/actionscheduler.css\" />\r\n\r\n" +
                        "     <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n         //<!" +
                        "[CDATA[\r\n\r\n         var mailValidator = null;\r\n\r\n         window.addEvent(\'domready\', function " +
                        "() {\r\n              \r\n             mailValidator = new recipientsValidation.Validator(" +
                        "\'mail\', true);\r\n             mailValidator.initialize(\'cExportEmailRecipients\', \'Va" +
                        "lidateMailRecipientsButton\');\r\n              \r\n             if (startUpData.isOffline" +
                        ")\r\n             {\r\n                 $(\'cProfiles\').hide();\r\n             }\r\n\r\n             $(\'c" +
                        "PreSelectedDeviceIds\').addEvent(\'change\', preSelectDeviceIdsOnGrid);\r\n\r\n             myS" +
                        "uperGridNetworkTable.deviceSelectionTriggersInterfaceAutoCheckWhenAllOfItsDevicesAraC" +
                        "hecked = true;\r\n\r\n             // attach events on device grid checkbox\r\n             var de" +
                        "viceGridForEventsAttachment = document.getElement(\'div.wrpSuperGridNetworkTable\');\r\n  " +
                        "           var deviceCheckboxForEventAttachment = document.getElements(\'tr.hdwInterfaceC" +
                        "hild input.sgnSelector\', deviceGridForEventsAttachment);\r\n             deviceCheckboxFo" +
                        "rEventAttachment.each(function (currentCheckBox) {\r\n                 currentCheckBox.add" +
                        "Event(\'click\', onDeviceCheckboxClicked);\r\n             });\r\n\r\n             // attach ev" +
                        "ents on interfaces grid row\r\n             var interfaceGridForEventsAttachment = document" +
                        ".getElement(\'div.wrpSuperGridNetworkTable\');\r\n             var interfaceGridForEventsA" +
                        "ttachment = document.getElements(\'tr.hdwInterface\', deviceGridForEventsAttachment);\r\n    " +
                        "         interfaceGridForEventsAttachment.each(function (currentCheckBox) {\r\n             " +
                        "    currentCheckBox.addEvent(\'onselectcompleted\', onInterfaceCheckboxClicked);\r\n          " +
                        "   });\r\n\r\n             if (checkboxAppliesToAllDevicesForAddEvent = $(\'appliesToAllDevic" +
                        "es\')) {\r\n                 checkboxAppliesToAllDevicesForAddEvent.addEvent(\'click\', sele" +
                        "ctAllDevicesCheckboxClicked);\r\n             }\r\n\r\n             if (toolbarIlbSaveForAddEv" +
                        "ent = $(\'ToolBar1$ilbSave\')) {\r\n                 toolbarIlbSaveForAddEvent.addEvent(\'cli" +
                        "ck\', updateXmlFilter);\r\n             }\r\n\r\n             // PREVIEW POPUP SETUP BEGIN\r\n\r\n   " +
                        "          var previewBtn = document.getElement(\'div.wkaToolbarArea td.dosome a.watG" +
                        "enericPreview\');\r\n             if (previewBtn) {\r\n                 previewBtn.addClass(\'d" +
                        "isabled\');\r\n                 previewBtn.addEvent(\'click\', openPreview);\r\n                 p" +
                        "reviewBtn.onclick = function () { return false; }\r\n             }\r\n\r\n             for (i = 0" +
                        "; i < myClientDataEntry.cdeRecordListItemStores.length; i++) {\r\n                 var " +
                        "crow = myClientDataEntry.cdeRecordListItemStores[i].getFirstParentByTag(\'tr\');\r\n\r\n        " +
                        "         if (hasClass(crow, \'selected\'))\r\n                     enablePreviewButton();" +
                        "\r\n\r\n                 var clnk = crow.getElement(\'a\');\r\n                 clnk.addEvent(\'" +
                        "click\', onSelect);\r\n             }\r\n\r\n             var buttonClosePreviewPopup = documen" +
                        "t.getElement(\'img.buttonClosePreviewPopup\');\r\n             if (buttonClosePreviewPopup" +
                        ") {\r\n                 buttonClosePreviewPopup.addEvent(\'click\', closeModalPopUp);\r\n    " +
                        "         }\r\n\r\n             // PREVIEW POPUP SETUP END\r\n\r\n             unselectAllDevices" +
                        "FromList();\r\n             manageDevicesSelection();\r\n\r\n             preSelectDeviceIds" +
                        "OnGrid(); \r\n\r\n         });\r\n\r\n         \r\n        function afterPopupClosedCallback() {\r" +
                        "\n            mailValidator.forceRefresh(); \r\n        }\r\n\r\n         // PREVIEW POPUP FUNCT" +
                        "ION BEGIN\r\n\r\n         function onSelect() {\r\n             enablePreviewButton();\r\n         " +
                        "}\r\n\r\n         function enablePreviewButton() {\r\n             var previewBtn = document.get" +
                        "Element(\'div.wkaToolbarArea td.dosome a.watGenericPreview\');\r\n             if (previewBtn" +
                        ")\r\n                previewBtn.removeClass(\'disabled\');\r\n         }\r\n\r\n         function cl" +
                        "oseModalPopUp() {\r\n             var filteredBkg = $(\'modalPopUpContainerPreview\');\r\n   " +
                        "          filteredBkg.style.display = \'none\';\r\n             return false;\r\n         }\r\n" +
                        "\r\n         function openModalPopUpDevices(url) {\r\n             $(\'devicePanel\').style.d" +
                        "isplay = \'\';\r\n             $(\'modalPopUpContainerPreview\').style.display = \'block\';\r\n" +
                        "\r\n             document.getElementById(\'previewIframeContainer\').innerHTML = \'<iframe " +
                        "id=\"\" width=\"100%\" height=\"100%\" src=\"\' + url + \'\"></iframe>\';\r\n\r\n             retu" +
                        "rn false;\r\n         }\r\n\r\n         function openPreview() {\r\n             if ($$(\'#ilbFi" +
                        "lterPreview\')[0].hasClass(\'disabled\')) return;\r\n\r\n             var caregoryID = myClie" +
                        "ntDataEntry.getRecordID();\r\n             if (caregoryID) { \r\n                 var url" +
                        " = \'/Settings/FilterPreview.aspx\' + \'?scheduledActionID=\' + caregoryID;\r\n                 " +
                        "openModalPopUpDevices(url);\r\n             }\r\n         }\r\n          \r\n         // PREVIEW" +
                        " POPUP FUNCTION END\r\n\r\n         // SELECT ALL DEVICES CHECKBOX BEGIN\r\n\r\n         functio" +
                        "n selectAllDevicesCheckboxClicked() {\r\n\r\n             var applyToAllDevicesInput = doc" +
                        "ument.getElementById(\'appliesToAllDevices\');\r\n\r\n             if (applyToAllDevicesInput" +
                        ".checked)\r\n                 selectAllDevicesFromList();\r\n             else\r\n              " +
                        "   unselectAllDevicesFromList();\r\n\r\n             manageDevicesSelection();\r\n\r\n           " +
                        "  updateXmlFilter();\r\n         }\r\n\r\n         function unselectAllDevicesFromList() {" +
                        "\r\n             setDeviceSelection(false);\r\n         }\r\n\r\n         function selectAllDevi" +
                        "cesFromList() {\r\n             setDeviceSelection(true);\r\n         }\r\n\r\n         function s" +
                        "etDeviceSelection(selected) {\r\n             var deviceGrid = document.getElement(\'div.wr" +
                        "pSuperGridNetworkTable\');\r\n             var devices = document.getElements(\'tr.hdwInterf" +
                        "aceChild input.sgnSelector\', deviceGrid);\r\n             devices.each(function (current" +
                        "CheckBox) {\r\n                 currentCheckBox.checked = selected;\r\n             });\r\n  " +
                        "       }\r\n\r\n         // SELECT ALL DEVICES CHECKBOX END\r\n\r\n         function onDeviceC" +
                        "heckboxClicked(e) {\r\n             manageDevicesSelection();\r\n             updateXmlFilter" +
                        "();\r\n         }\r\n\r\n         function onInterfaceCheckboxClicked(e) {\r\n             man" +
                        "ageDevicesSelection();\r\n             updateXmlFilter();\r\n         }\r\n\r\n         function p" +
                        "reSelectDeviceIdsOnGrid() {\r\n\r\n             var preSelectedDeviceValue = $(\'cPreSelectedD" +
                        "eviceIds\').value;\r\n             var preSelectedDeviceArray = preSelectedDeviceValue.spl" +
                        "it(\',\');\r\n\r\n             var deviceGrid = document.getElement(\'div.wrpSuperGridNetworkTab" +
                        "le\');\r\n             var devices = document.getElements(\'tr.hdwInterfaceChild input.sgnS" +
                        "elector\', deviceGrid);\r\n\r\n             devices.each(function (" +
                        "currentCheckBox) {\r\n\r\n                 var deviceId = utilGetDeviceIdFromCheckboxId(curre" +
                        "ntCheckBox.id);\r\n\r\n                 if (preSelectedDeviceArray.indexOf(deviceId) > -1) {" +
                        "\r\n                     currentCheckBox.checked = true;\r\n                 }\r\n             " +
                        "    else {\r\n                     currentCheckBox.checked = false;\r\n                 }" +
                        "\r\n             });\r\n\r\n             manageDevicesSelection();\r\n         }\r\n\r\n\r\n         funct" +
                        "ion manageDevicesSelection() {\r\n             var deviceGrid = document.getElement(\'div." +
                        "wrpSuperGridNetworkTable\');\r\n             var devices = document.getElements(\'tr.hdwInter" +
                        "faceChild input.sgnSelector\', deviceGrid);\r\n             var interfaces = document.get" +
                        "Elements(\'tr.hdwInterface input.sgnSelector\', deviceGrid);\r\n\r\n             var applyToAll" +
                        "DevicesInput = document.getElementById(\'appliesToAllDevices\');\r\n             if (!apply" +
                        "ToAllDevicesInput)\r\n                 applyToAllDevicesInput = {};\r\n\r\n             // chec" +
                        "k all devices and all interfaces\r\n             applyToAllDevicesInput.checked = true; " +
                        "\r\n             interfaces.each(function (currentCheckBox) {\r\n\r\n                 var in" +
                        "terfaceId = utilGetInterfaceIdFromCheckboxId(currentCheckBox.id);\r\n                 var " +
                        "interfaceHasDevices = false; \r\n                 for (var i = 0; i < devices.length; i+" +
                        "+) {\r\n\r\n                     var deviceId = utilGetDeviceIdFromCheckboxId(devices[i].id);" +
                        "\r\n                     var deviceInterfaceId = deviceId.split(\".\")[0];\r\n\r\n              " +
                        "       if (deviceInterfaceId == interfaceId) {\r\n                         currentChe" +
                        "ckBox.checked = true;  // check only if device present\r\n                         interf" +
                        "aceHasDevices = true;     // \r\n                     }\r\n                 }\r\n\r\n           " +
                        "      if (!interfaceHasDevices)\r\n                     currentCheckBox.checked = false;" +
                        "\r\n\r\n                 currentCheckBox.set(\'disabled\', \'\'); // fix for offline interfaces, t" +
                        "hat where disabled server side...\r\n             });\r\n\r\n             // scan devices check" +
                        "box for unchecking interfaces\r\n             devices.each(function (currentCheckBox) {\r\n  " +
                        "               if (!currentCheckBox.checked) {\r\n\r\n                     // uncheck the mai" +
                        "n flag\r\n                     applyToAllDevicesInput.checked = false;\r\n\r\n                 " +
                        "    // find the interface checkbox to uncheck\r\n                     var deviceId = utilGet" +
                        "DeviceIdFromCheckboxId(currentCheckBox.id);\r\n                     var deviceInterfaceId = " +
                        "deviceId.split(\".\")[0];\r\n                     for (var i = 0; i < interfaces.length; i+" +
                        "+) {\r\n                         var interfaceCheckbox = interfaces[i];\r\n                " +
                        "         var interfaceId = utilGetInterfaceIdFromCheckboxId(interfaceCheckbox.id);\r\n     " +
                        "                    if (deviceInterfaceId == interfaceId)\r\n                           " +
                        "  interfaceCheckbox.checked = false;\r\n                     }\r\n                 }\r\n       " +
                        "      });\r\n         }\r\n\r\n         function updateXmlFilter()\r\n         {\r\n             var " +
                        "xmlDoc = getXMLFilters();\r\n\r\n             // remove all selector\r\n             var selectors" +
                        " = xmlDoc.getElementsByTagName(\"selector\");\r\n             for (var selectorIndex = 0; se" +
                        "lectorIndex < selectors.length; selectorIndex++) {\r\n                 var selector = selec" +
                        "tors[selectorIndex];\r\n                 selector.parentNode.removeChild(selector);\r\n       " +
                        "      }\r\n\r\n             // add only on selector\r\n             var newel = xmlDoc.createEleme" +
                        "nt(\"selector\");\r\n             var selectorNode = xmlDoc.documentElement.appendChild(newel)" +
                        ";\r\n\r\n             // add devices and interface gerarchical\r\n             var deviceGrid = docu" +
                        "ment.getElement(\'div.wrpSuperGridNetworkTable\');\r\n             var selectedDevices = u" +
                        "tilGetSelectedDevices()\r\n             var selectedInterfaces = utilGetSelectedInterfaces()" +
                        ";\r\n\r\n             if (selectedDevices.length == 0 && selectedInterfaces.length == 0)\r\n      " +
                        "       {\r\n                 var cFiltersTextArea = $(\'cFilters\');\r\n                 cFilt" +
                        "ersTextArea.setFormElementValue(\'\');\r\n                 return;\r\n             }\r\n\r\n        " +
                        "     var lastInterfaceIdAdded = \'\';\r\n             var lastInterfaceNodeAdded = null;\r\n" +
                        "\r\n             var allDevices = document.getElements(\'tr.hdwInterfaceChild input.sgnSele" +
                        "ctor\', deviceGrid);\r\n             allDevices.each(function (currentCheckBox) {\r\n             " +
                        "    if (currentCheckBox.checked) {\r\n                     var deviceId = utilGetDeviceIdFr" +
                        "omCheckboxId(currentCheckBox.id);\r\n                     var interfaceId = utilGetInterf" +
                        "aceIdFromDeviceId(deviceId);\r\n                     var deviceAddress = utilGetDeviceAdd" +
                        "ressFromDeviceId(deviceId);\r\n\r\n                     if (interfaceId != lastInterfaceIdAdd" +
                        "ed)\r\n                     {\r\n                         lastInterfaceNodeAdded = xmlDoc.create" +
                        "Element(\"interface\");\r\n                         var interfaceAttributeId = xmlDoc.create" +
                        "Attribute(\"id\");\r\n                         interfaceAttributeId.nodeValue = interfaceId;" +
                        "\r\n                         lastInterfaceNodeAdded.setAttributeNode(interfaceAttributeId);\r\n" +
                        "                         lastInterfaceIdAdded = interfaceId;\r\n                         sel" +
                        "ectorNode.appendChild(lastInterfaceNodeAdded);\r\n                     }\r\n\r\n                   " +
                        "  if (selectedInterfaces.indexOf(interfaceId) < 0)\r\n                     {\r\n              " +
                        "           // this interface has a subset of its devices selected (not all devices of that " +
                        "intf are selected)\r\n                         var deviceNode = xmlDoc.createElement(\"dev" +
                        "ice\");\r\n                         var deviceNodeAttributeAddress = xmlDoc.createAttribute(\"ad" +
                        "dress\");\r\n                         deviceNodeAttributeAddress.nodeValue = deviceAddress;\r\n " +
                        "                        deviceNode.setAttributeNode(deviceNodeAttributeAddress);\r\n          " +
                        "               lastInterfaceNodeAdded.appendChild(deviceNode);\r\n                     }\r\n    " +
                        "             }\r\n             });\r\n\r\n             var culture = \"en-GB\";\r\n             xmlD" +
                        "oc.childNodes[0].attributes[\"culture\"].nodeValue = culture;\r\n\r\n             var xml;\r\n   " +
                        "          if (xmlDoc.xml == null) {\r\n                 xml = (new XMLSerializer()).seria" +
                        "lizeToString(xmlDoc);\r\n             } else {\r\n                 xml = xmlDoc.xml;\r\n     " +
                        "        }\r\n\r\n             var cFiltersTextArea = $(\'cFilters\');\r\n             cFiltersTex" +
                        "tArea.setFormElementValue(xml);\r\n\r\n         }\r\n\r\n         function getXMLFilters() {\r\n   " +
                        "          \r\n             var cFiltersTextArea = $(\'cFilters\');\r\n             var txt = cFi" +
                        "ltersTextArea.value;\r\n\r\n             if (txt == \"\") {\r\n                 txt = \"<filter cul" +
                        "ture=\\\"en-gb\\\"><selector/></filter>\"; // Base filter\r\n                 cFiltersTextArea.set" +
                        "FormElementValue(txt);\r\n             }\r\n\r\n             var xmlDoc;\r\n\r\n             if (wind" +
                        "ow.DOMParser) { // No IE\r\n                 parser = new DOMParser();\r\n                 " +
                        "xmlDoc = parser.parseFromString(txt, \"text/xml\");\r\n             } else // Internet Explo" +
                        "rer\r\n             {\r\n                 xmlDoc = new ActiveXObject(\"Microsoft.XMLDOM\");\r\n" +
                        "                 xmlDoc.async = \"false\";\r\n                 xmlDoc.loadXML(txt);\r\n      " +
                        "       }\r\n\r\n             return xmlDoc;\r\n         }\r\n\r\n         function utilGetSelected" +
                        "Devices() {\r\n             var deviceGrid = document.getElement(\'div.wrpSuperGridNetworkT" +
                        "able\');\r\n             var devices = document.getElements(\'tr.hdwInterfaceChild input.sgn" +
                        "Selector\', deviceGrid);\r\n             var selectionArray = [];\r\n             devices.each(" +
                        "function (currentCheckBox) {\r\n                 if (currentCheckBox.checked) {\r\n          " +
                        "           var deviceId = utilGetDeviceIdFromCheckboxId(currentCheckBox.id);\r\n            " +
                        "         selectionArray.push(deviceId);\r\n                 }\r\n             });\r\n\r\n            " +
                        " return selectionArray;\r\n         }\r\n\r\n         function utilGetSelectedInterfaces() {\r" +
                        "\n             var deviceGrid = document.getElement(\'div.wrpSuperGridNetworkTable\');\r\n  " +
                        "           var interfaces = document.getElements(\'tr.hdwInterface input.sgnSelector\', d" +
                        "eviceGrid);\r\n             var selectionArray = [];\r\n             interfaces.each(function (c" +
                        "urrentCheckBox) {\r\n                 if (currentCheckBox.checked) {\r\n                     " +
                        "var deviceId = utilGetInterfaceIdFromCheckboxId(currentCheckBox.id);\r\n                     " +
                        "selectionArray.push(deviceId);\r\n                 }\r\n             });\r\n\r\n             retur" +
                        "n selectionArray;\r\n         }\r\n\r\n         function utilGetDeviceIdFromCheckboxId(check" +
                        "boxId) {\r\n             return checkboxId.replace(\'chkdev_\', \'\').replace(\'_\', \':\');\r\n    " +
                        "     }\r\n\r\n         function utilGetInterfaceIdFromCheckboxId(checkboxId) {\r\n             re" +
                        "turn checkboxId.replace(\'chkifc_\', \'\').replace(\'_\', \':\');\r\n         }\r\n\r\n         function u" +
                        "tilGetInterfaceIdFromDeviceId(deviceId) {\r\n             return deviceId.split(\'.\')[0]" +
                        ";\r\n         }\r\n\r\n         function utilGetDeviceAddressFromDeviceId(deviceId) {\r\n         " +
                        "    return deviceId.split(\'.\')[1];\r\n         }\r\n\r\n         function hasClass(element, " +
                        "cls) {\r\n             return (\' \' + element.className + \' \').indexOf(\' \' + cls + \' \') > -1;" +
                        "\r\n         }\r\n\r\n         //]]>\r\n    </script>\r\n\r\n    "));
            
            #line default
            #line hidden
            
            #line 560 "settings_scheduler_actions_aspx.aspx"
            // Added after the big literal, so its text follows the inline script inside CssArea.
            @__parser.AddParsedSubObject(this.@__BuildControltreeviewCSSLink());
            
            #line default
            #line hidden
            
            #line 565 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the startup-data control placed first in ContentArea. Both inline scripts read
        /// startUpData.isOffline inside domready handlers, so whatever defines startUpData only has
        /// to be in the document by the time the DOM is ready, not before these scripts.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_literalpagejsonstartupdata_ascx @__BuildControlLiteralJsStartupData() {
            global::uc_literalpagejsonstartupdata_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_literalpagejsonstartupdata_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_literalpagejsonstartupdata_ascx))));
            }
            else {
                @__ctrl = new global::uc_literalpagejsonstartupdata_ascx();
            }
            this.LiteralJsStartupData = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates an empty Literal placed between the offline-network script and the general
        /// message in ContentArea. If the page class assigns its Text, that text renders at this
        /// point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavascriptArrays() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.javascriptArrays = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javascriptArrays";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the feedback message control at the top of ContentArea. ExtraCssClass is set
        /// through IAttributeAccessor. On a user control this stores a string in its Attributes
        /// collection rather than setting a property, so the value only has an effect if the
        /// control reads it from there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            
            #line 572 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h5 heading of the scheduled-actions list. Every HtmlGenericControl builder
        /// in this class skips the activator and constructs the element directly with its tag name.
        /// Its text is not set in the markup. Because the page uses static client ids, it renders
        /// with the id scheduledActionListTitle.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlscheduledActionListTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.scheduledActionListTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "scheduledActionListTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first column of the scheduled-actions list, a generic text bound to Name.
        /// DisablingFieldName names Enabled, and Selectable is on. It is the first child of
        /// categoryContainer, whose RowDisabledCssClass is disabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControlcolName() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.colName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colName";
            
            #line 584 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "Name";
            
            #line default
            #line hidden
            
            #line 585 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.DisablingFieldName = "Enabled";
            
            #line default
            #line hidden
            
            #line 586 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.Selectable = true;
            
            #line default
            #line hidden
            
            #line 589 "settings_scheduler_actions_aspx.aspx"
            // Whitespace added as a child of the text control itself, taken from the markup
            // between its tags, so the control keeps its formatting.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second list column, a literal bound to Icon with HasHtmlLabel off. It has
        /// the same shape as colWarning. The two differ only in the field they show.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericliteral_ascx @__BuildControlcolType() {
            global::uc_genericliteral_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericliteral_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericliteral_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericliteral_ascx();
            }
            this.colType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colType";
            
            #line 592 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "Icon";
            
            #line default
            #line hidden
            
            #line 593 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 596 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third list column, a separate literal instance bound to IconWarning, also
        /// without an HTML label. colType and colWarning must stay distinct instances because each
        /// is stored in its own field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericliteral_ascx @__BuildControlcolWarning() {
            global::uc_genericliteral_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericliteral_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericliteral_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericliteral_ascx();
            }
            this.colWarning = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colWarning";
            
            #line 602 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "IconWarning";
            
            #line default
            #line hidden
            
            #line 603 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 606 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the row container of the scheduled-actions list. Its children are colName,
        /// colType and colWarning, added in that order with whitespace between them. It sets
        /// IdFieldName to Id, ShowHeader on and RowDisabledCssClass to disabled. It is the only
        /// child control of gGridScheduledActions.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlcategoryContainer() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.categoryContainer = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "categoryContainer";
            
            #line 612 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IdFieldName = "Id";
            
            #line default
            #line hidden
            
            #line 613 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.ShowHeader = true;
            
            #line default
            #line hidden
            
            #line 614 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowDisabledCssClass = "disabled";
            
            #line default
            #line hidden
            
            #line 615 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            
            #line 616 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcolName());
            
            #line default
            #line hidden
            
            #line 617 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            
            #line 618 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcolType());
            
            #line default
            #line hidden
            
            #line 619 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            
            #line default
            #line hidden
            
            #line 620 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcolWarning());
            
            #line default
            #line hidden
            
            #line 621 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the list grid with IsList on, wrapping categoryContainer. For each entry in
        /// myClientDataEntry.cdeRecordListItemStores, the CssArea script finds the parent tr,
        /// enables the preview button if the row has the class selected, and hooks onSelect on the
        /// row's first link. hasClass pads with spaces, so the class list "row selected" matches
        /// selected while "rowselected" does not.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridScheduledActions() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridScheduledActions = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridScheduledActions";
            
            #line 623 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsList = true;
            
            #line default
            #line hidden
            
            #line 629 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            
            #line default
            #line hidden
            
            #line 630 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcategoryContainer());
            
            #line default
            #line hidden
            
            #line 633 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the connector control at the top of the detail column, before the
        /// boxDetail_schedule blockquote. Only an ID is set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            global::uc_genericclientserverconnector_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericclientserverconnector_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h5 heading at the top of boxDetail_schedule, placed above gGridName. Its
        /// text is not set in the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlactionTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.actionTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "actionTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the name row. IsHeader is set before ID, which the other
        /// header labels also do. Nothing in this class reads either value between the two
        /// assignments.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblName() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 641 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblName";
            
            #line 642 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox of the name row, bound to Name. This is the same field name that
        /// colName shows in the list column.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcName() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cName";
            
            #line 645 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "Name";
            
            #line default
            #line hidden
            
            #line 651 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a header checkbox with its label on the left, bound to IsEnabled. IsHeader and
        /// LabelOnTheLeft are set before ID. The list's colName names a different member, Enabled,
        /// as its disabling field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcIsEnabled() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cIsEnabled = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 653 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 654 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "cIsEnabled";
            
            #line 657 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "IsEnabled";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the name row, with CSS class inputtext. Its children are lblName, cName and
        /// cIsEnabled, in that order, with whitespace literals between them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerName() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerName";
            
            #line 661 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 662 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 663 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblName());
            
            #line default
            #line hidden
            
            #line 670 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 671 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcName());
            
            #line default
            #line hidden
            
            #line 678 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                             "));
            
            #line default
            #line hidden
            
            #line 679 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcIsEnabled());
            
            #line default
            #line hidden
            
            #line 680 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first detail grid, which wraps only GenericContainerName. Unlike gCommand,
        /// gArgs and the parameter, export, profile and language grids, it does not set OutputId.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridName() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridName";
            
            #line 682 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 683 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerName());
            
            #line default
            #line hidden
            
            #line 684 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the action-type row. As with the other labels, no text is
        /// set here beyond the whitespace child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblActionType() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblActionType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 690 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblActionType";
            
            #line 692 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the action-type select. Every select on this page pairs PropertyKey Id with
        /// PropertyToDisplay Name: cActionType, decCommand, cParamType, cExportPeriod,
        /// cExportUndersampling, cScheduleType and cProfiles. None of them sets a FieldName here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcActionType() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cActionType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cActionType";
            
            #line 695 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 696 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 700 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the action-type row, with CSS class inputarea rather than inputtext. Its
        /// children are lblActionType and then cActionType.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerActionType() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerActionType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerActionType";
            
            #line 702 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputarea";
            
            #line default
            #line hidden
            
            #line 703 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 704 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblActionType());
            
            #line default
            #line hidden
            
            #line 710 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 711 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcActionType());
            
            #line default
            #line hidden
            
            #line 717 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid that holds only the action-type row. It comes right after gGridName in
        /// the detail column and sets no OutputId.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridActions() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridActions = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridActions";
            
            #line 723 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 724 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerActionType());
            
            #line default
            #line hidden
            
            #line 725 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the command row, with IsHeader set before ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblCommand() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblCommand = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 731 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblCommand";
            
            #line 733 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the command select with the Id and Name pairing. It turns HasHtmlLabel off,
        /// which no other select on the page sets; the rest keep the control's default.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControldecCommand() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.decCommand = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "decCommand";
            
            #line 736 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 737 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 738 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 742 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the command row, with CSS class inputtext and children lblCommand then
        /// decCommand. It sets OutputID before its ID is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlgcCommand() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.gcCommand = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 744 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "gcCommand";
            
            #line 745 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 746 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 747 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblCommand());
            
            #line default
            #line hidden
            
            #line 753 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 754 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControldecCommand());
            
            #line default
            #line hidden
            
            #line 760 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid around gcCommand, with OutputId set. Grids spell this flag OutputId and
        /// containers spell it OutputID. They are members of different control types, so the
        /// spelling must follow the type being built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgCommand() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gCommand = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gCommand";
            
            #line 762 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 763 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 764 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlgcCommand());
            
            #line default
            #line hidden
            
            #line 765 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a grid with OutputId set whose only children are whitespace. No container or
        /// input is placed in it here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgArgs() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gArgs = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gArgs";
            
            #line 769 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 770 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the parameter-type row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblParamType() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblParamType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 776 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblParamType";
            
            #line 778 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the parameter-type select, using the same Id and Name pairing as the other
        /// selects.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcParamType() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cParamType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cParamType";
            
            #line 781 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 782 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 786 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the parameter-type row, with CSS class inputarea. Its children are lblParamType
        /// and then cParamType.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerParamType() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerParamType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerParamType";
            
            #line 788 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputarea";
            
            #line default
            #line hidden
            
            #line 789 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 790 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblParamType());
            
            #line default
            #line hidden
            
            #line 796 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 797 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcParamType());
            
            #line default
            #line hidden
            
            #line 803 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the parameter-type row, with OutputId set. It sits between
        /// gArgs and gParamFileName in the detail column.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgParamMain() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gParamMain = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gParamMain";
            
            #line 805 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 806 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 807 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerParamType());
            
            #line default
            #line hidden
            
            #line 808 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the parameter file name row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblParFileName() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblParFileName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 814 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblParFileName";
            
            #line 816 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to paramFileName. Field names on this page mix casing, for
        /// example paramFileName, exportFolder and exportEmailRecipients next to Name, IsEnabled
        /// and PeriodInt. Each is kept exactly as written.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcParamFileName() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cParamFileName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cParamFileName";
            
            #line 819 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "paramFileName";
            
            #line default
            #line hidden
            
            #line 826 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the parameter file name row, with CSS class inputtext. Its children are
        /// lblParFileName and then cParamFileName.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerParFileName() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerParFileName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerParFileName";
            
            #line 830 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 831 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 832 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblParFileName());
            
            #line default
            #line hidden
            
            #line 838 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 839 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcParamFileName());
            
            #line default
            #line hidden
            
            #line 845 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the parameter file name row, with OutputId set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgParamFileName() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gParamFileName = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gParamFileName";
            
            #line 847 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 848 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 849 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerParFileName());
            
            #line default
            #line hidden
            
            #line 850 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label for the export period select.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblExportPeriod() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblExportPeriod = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 862 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblExportPeriod";
            
            #line 863 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the export period select. It has no HasHtmlLabel override and no FieldName.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcExportPeriod() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cExportPeriod = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cExportPeriod";
            
            #line 866 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 867 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 868 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label for the export undersampling select.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblExportUndersampling() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblExportUndersampling = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 870 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblExportUndersampling";
            
            #line 871 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the export undersampling select, with the same key and display pairing as the
        /// period select.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcExportUndersampling() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cExportUndersampling = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cExportUndersampling";
            
            #line 874 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 875 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 876 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a header checkbox with its label on the right. Like cExportCsv, cExportPdf and
        /// cExportPrint, it sets no FieldName and adds no child, so its builder returns right after
        /// ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcExportVariations() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cExportVariations = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 882 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 884 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cExportVariations";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the export settings row, with CSS class inputtext. Its five children are, in
        /// order, the period label and select, the undersampling label and select, and the
        /// variations checkbox.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerExportSettings() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerExportSettings = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerExportSettings";
            
            #line 888 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 889 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 890 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblExportPeriod());
            
            #line default
            #line hidden
            
            #line 896 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 897 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportPeriod());
            
            #line default
            #line hidden
            
            #line 903 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 904 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblExportUndersampling());
            
            #line default
            #line hidden
            
            #line 910 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 911 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportUndersampling());
            
            #line default
            #line hidden
            
            #line 917 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 918 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportVariations());
            
            #line default
            #line hidden
            
            #line 925 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the export settings row, with OutputId set. It is the first of
        /// the three export grids in the detail column.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgDataExportSettings() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gDataExportSettings = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gDataExportSettings";
            
            #line 927 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 928 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 929 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerExportSettings());
            
            #line default
            #line hidden
            
            #line 930 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a header checkbox with its label on the right. It is the first child of the
        /// export folder row, placed before the folder textbox.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcHasExportFolder() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cHasExportFolder = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 944 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 945 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cHasExportFolder";
            
            #line 947 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the folder textbox bound to exportFolder, placed right after cHasExportFolder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcExportFolder() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cExportFolder = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cExportFolder";
            
            #line 950 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "exportFolder";
            
            #line default
            #line hidden
            
            #line 954 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the CSV checkbox, the first of three format checkboxes placed after the break in
        /// the export folder row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcExportCsv() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cExportCsv = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 956 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 957 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cExportCsv";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the PDF checkbox, the second format checkbox, configured the same way as the
        /// other two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcExportPdf() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cExportPdf = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 961 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 962 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cExportPdf";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the print checkbox, the last child control of the export folder row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcExportPrint() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cExportPrint = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 965 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 966 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cExportPrint";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the export folder row, with CSS class inputtext. It holds the folder checkbox
        /// and textbox, then a literal that adds a line break, then the CSV, PDF and print
        /// checkboxes. The break is plain literal text inside the container, not a control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerExportFolder() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerExportFolder = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerExportFolder";
            
            #line 970 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 971 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 972 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcHasExportFolder());
            
            #line default
            #line hidden
            
            #line 976 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 977 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportFolder());
            
            #line default
            #line hidden
            
            #line 978 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            <br />\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 989 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportCsv());
            
            #line default
            #line hidden
            
            #line 993 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 994 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportPdf());
            
            #line default
            #line hidden
            
            #line 998 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 999 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportPrint());
            
            #line default
            #line hidden
            
            #line 1000 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the export folder row, with OutputId set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgDataExportFolder() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gDataExportFolder = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gDataExportFolder";
            
            #line 1002 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 1003 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 1004 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerExportFolder());
            
            #line default
            #line hidden
            
            #line 1005 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a header checkbox with its label on the right. It opens the email recipients
        /// row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControlcHasExportEmailRecipients() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.cHasExportEmailRecipients = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1019 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            
            #line 1020 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.LabelOnTheLeft = false;
            
            #line default
            #line hidden
            @__ctrl.ID = "cHasExportEmailRecipients";
            
            #line 1022 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to exportEmailRecipients. At domready the CssArea script
        /// creates a recipientsValidation.Validator for mail and calls
        /// initialize('cExportEmailRecipients', 'ValidateMailRecipientsButton'), so this ID is what
        /// ties the box to validation. afterPopupClosedCallback calls mailValidator.forceRefresh,
        /// which needs domready to have run first.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcExportEmailRecipients() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cExportEmailRecipients = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cExportEmailRecipients";
            
            #line 1025 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "exportEmailRecipients";
            
            #line default
            #line hidden
            
            #line 1029 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the direct-output control that follows the recipients textbox, with HasHtmlLabel
        /// off. Only ID and that flag are set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericdirectoutput_ascx @__BuildControlgenericDirectOutputEmailValidator() {
            global::uc_genericdirectoutput_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericdirectoutput_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericdirectoutput_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericdirectoutput_ascx();
            }
            this.genericDirectOutputEmailValidator = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "genericDirectOutputEmailValidator";
            
            #line 1031 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = false;
            
            #line default
            #line hidden
            
            #line 1035 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the email recipients row, with CSS class inputtext. Its children are, in order,
        /// the recipients checkbox, the recipients textbox and the direct-output control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerExportEmailRecipients() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerExportEmailRecipients = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerExportEmailRecipients";
            
            #line 1039 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1040 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 1041 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcHasExportEmailRecipients());
            
            #line default
            #line hidden
            
            #line 1045 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 1046 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcExportEmailRecipients());
            
            #line default
            #line hidden
            
            #line 1050 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 1051 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlgenericDirectOutputEmailValidator());
            
            #line default
            #line hidden
            
            #line 1055 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the email recipients row, with OutputId set. It is the last
        /// grid before the static parameters table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgDataExportEmailRecipients() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gDataExportEmailRecipients = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gDataExportEmailRecipients";
            
            #line 1058 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 1059 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 1060 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerExportEmailRecipients());
            
            #line default
            #line hidden
            
            #line 1061 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h6 heading inside the gParameters table. Its text is not set in the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlparametersTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h6");
            this.parametersTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "parametersTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a label element. The class is set as a plain attribute and renders as
        /// class="new_param_input". The id renders unchanged because client ids are static.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlparam_new_label() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.param_new_label = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "param_new_label";
            
            #line 1067 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "new_param_input");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a label with class new_param_info. It sits between the label input and the
        /// clearing div in the first row of the add panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlparam_case_sensitive() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.param_case_sensitive = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "param_case_sensitive";
            
            #line 1071 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "new_param_info");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a label with class new_param_input, so it shares styling with param_new_label.
        /// It opens the second row of the add panel, before the value input and the add link.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlparam_new_value() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.param_new_value = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "param_new_value";
            
            #line 1074 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "new_param_input");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a p element inside parameters_message_panel. Its only child is a whitespace and
        /// comment literal, so the element renders even when nothing else fills it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlparam_emptyMessage() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("p");
            this.param_emptyMessage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "param_emptyMessage";
            
            #line 1086 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            <!--&nbsp;-->\r\n                                " +
                            "                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h5 heading above the schedule table. Its text is not set in the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlscheduleTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.scheduleTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "scheduleTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the schedule type row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblScheduleType() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblScheduleType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1096 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblScheduleType";
            
            #line 1098 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the schedule type select, using the same Id and Name pairing as the other
        /// selects.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcScheduleType() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cScheduleType = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cScheduleType";
            
            #line 1101 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 1102 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 1104 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the schedule type row, with CSS class inputarea, and the first row of
        /// gGridSchedule.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainer4() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainer4 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainer4";
            
            #line 1106 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputarea";
            
            #line default
            #line hidden
            
            #line 1107 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1108 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblScheduleType());
            
            #line default
            #line hidden
            
            #line 1114 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1115 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcScheduleType());
            
            #line default
            #line hidden
            
            #line 1121 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the start date row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblStartDate() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblStartDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1125 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblStartDate";
            
            #line 1127 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the start date textbox, bound to StartDateString. The date is handled as a
        /// string field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcStartDate() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cStartDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cStartDate";
            
            #line 1130 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "StartDateString";
            
            #line default
            #line hidden
            
            #line 1131 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the start date row. OutputID is set before ID, and the CSS class is inputtext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerStartDate() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerStartDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1133 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "GenericContainerStartDate";
            
            #line 1134 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1135 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1136 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblStartDate());
            
            #line default
            #line hidden
            
            #line 1141 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1142 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcStartDate());
            
            #line default
            #line hidden
            
            #line 1148 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the end date row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblEndDate() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblEndDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1150 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblEndDate";
            
            #line 1152 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the end date textbox, bound to EndDateString, the string counterpart of the
        /// start date field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcEndDate() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cEndDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cEndDate";
            
            #line 1155 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "EndDateString";
            
            #line default
            #line hidden
            
            #line 1156 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the end date row, with OutputID set before ID and the same inputtext class as
        /// the start date row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerEndDate() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerEndDate = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1158 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "GenericContainerEndDate";
            
            #line 1159 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1160 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1161 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblEndDate());
            
            #line default
            #line hidden
            
            #line 1166 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1167 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcEndDate());
            
            #line default
            #line hidden
            
            #line 1173 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the PeriodInt row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblPeriodInt() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblPeriodInt = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1175 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblPeriodInt";
            
            #line 1177 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to PeriodInt.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcPeriodInt() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cPeriodInt = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cPeriodInt";
            
            #line 1180 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "PeriodInt";
            
            #line default
            #line hidden
            
            #line 1181 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the PeriodInt row, with OutputID and CSS class inputtext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlgcPeriodInt() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.gcPeriodInt = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1183 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "gcPeriodInt";
            
            #line 1184 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1185 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1186 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblPeriodInt());
            
            #line default
            #line hidden
            
            #line 1191 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1192 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcPeriodInt());
            
            #line default
            #line hidden
            
            #line 1198 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the PeriodTime row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblPeriodTime() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblPeriodTime = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1200 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblPeriodTime";
            
            #line 1202 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to PeriodTime.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcPeriodTime() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cPeriodTime = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cPeriodTime";
            
            #line 1205 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "PeriodTime";
            
            #line default
            #line hidden
            
            #line 1206 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the PeriodTime row, the last row of gGridSchedule, with OutputID and CSS class
        /// inputtext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlgcPeriodTime() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.gcPeriodTime = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1208 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "gcPeriodTime";
            
            #line 1209 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1210 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1211 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblPeriodTime());
            
            #line default
            #line hidden
            
            #line 1216 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1217 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcPeriodTime());
            
            #line default
            #line hidden
            
            #line 1223 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the schedule grid. Its five rows are added in this order: schedule type, start
        /// date, end date, PeriodInt and PeriodTime. It sets no OutputId, unlike most of the detail
        /// grids.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridSchedule() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridSchedule = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridSchedule";
            
            #line 1239 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1240 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainer4());
            
            #line default
            #line hidden
            
            #line 1247 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1248 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerStartDate());
            
            #line default
            #line hidden
            
            #line 1255 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                         "));
            
            #line default
            #line hidden
            
            #line 1256 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerEndDate());
            
            #line default
            #line hidden
            
            #line 1263 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1264 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlgcPeriodInt());
            
            #line default
            #line hidden
            
            #line 1271 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1272 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlgcPeriodTime());
            
            #line default
            #line hidden
            
            #line 1279 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h6 heading of the panel_times cell. The field name is spelled
        /// excecutionTimesTitle and has to stay spelled that way to match the inherited member.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlexcecutionTimesTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h6");
            this.excecutionTimesTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "excecutionTimesTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the p element inside times_message_panel. Its placeholder literal mirrors
        /// param_emptyMessage in the parameters panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControltime_emptyMessage() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("p");
            this.time_emptyMessage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "time_emptyMessage";
            
            #line 1293 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                <" +
                            "!--&nbsp;-->\r\n                                                              " +
                            "              "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h6 heading of the panel_days cell, placed right before gGridDays.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldayOfTheWeekTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h6");
            this.dayOfTheWeekTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "dayOfTheWeekTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a checkbox bound to Id, not Name, with FieldName set before ID. It sits before
        /// text12, which is bound to Name, inside Container12.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcheckbox_ascx @__BuildControldecDays() {
            global::uc_genericcheckbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcheckbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcheckbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcheckbox_ascx();
            }
            this.decDays = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1306 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "Id";
            
            #line default
            #line hidden
            @__ctrl.ID = "decDays";
            
            #line 1311 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a text bound to Name with HasHtmlLabel on, the second child of Container12.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControltext12() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.text12 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "text12";
            
            #line 1313 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "Name";
            
            #line default
            #line hidden
            
            #line 1314 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = true;
            
            #line default
            #line hidden
            
            #line 1315 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the inner container that pairs decDays with text12. It sets no CSS class, and it
        /// is the only control child of text11.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlContainer12() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.Container12 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "Container12";
            
            #line 1318 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                    "));
            
            #line default
            #line hidden
            
            #line 1319 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControldecDays());
            
            #line default
            #line hidden
            
            #line 1325 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                    "));
            
            #line default
            #line hidden
            
            #line 1326 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControltext12());
            
            #line default
            #line hidden
            
            #line 1330 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a text control that has a Label and, unusually, holds Container12 as a child.
        /// The day checkboxes therefore sit inside a text control, not directly in a container.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControltext11() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.text11 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "text11";
            
            #line 1332 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.HasHtmlLabel = true;
            
            #line default
            #line hidden
            
            #line 1333 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.Label = "dati";
            
            #line default
            #line hidden
            
            #line 1339 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                                "));
            
            #line default
            #line hidden
            
            #line 1340 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlContainer12());
            
            #line default
            #line hidden
            
            #line 1342 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the day container with TableCssClass optsgroup, wrapping text11. It shares the
        /// optsgroup class with the table of gGridDays.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlContainerDays() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.ContainerDays = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ContainerDays";
            
            #line 1343 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.TableCssClass = "optsgroup";
            
            #line default
            #line hidden
            
            #line 1345 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                            "));
            
            #line default
            #line hidden
            
            #line 1346 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControltext11());
            
            #line default
            #line hidden
            
            #line 1348 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the days grid with MainTableCssClass optsgroup, IsNested on and IsList off,
        /// wrapping ContainerDays. It is the only grid on the page that sets IsList to false
        /// explicitly.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridDays() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridDays = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridDays";
            
            #line 1351 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.MainTableCssClass = "optsgroup";
            
            #line default
            #line hidden
            
            #line 1353 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsNested = true;
            
            #line default
            #line hidden
            
            #line 1354 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsList = false;
            
            #line default
            #line hidden
            
            #line 1355 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                        "));
            
            #line default
            #line hidden
            
            #line 1356 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlContainerDays());
            
            #line default
            #line hidden
            
            #line 1357 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the retry duration row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblRetryDuration() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblRetryDuration = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1364 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblRetryDuration";
            
            #line 1366 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to RetryDuration.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcRetryDuration() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cRetryDuration = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cRetryDuration";
            
            #line 1369 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "RetryDuration";
            
            #line default
            #line hidden
            
            #line 1370 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the retry duration row, with OutputID and CSS class inputtext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerRetryDuration() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerRetryDuration = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1372 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "GenericContainerRetryDuration";
            
            #line 1373 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1375 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1376 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblRetryDuration());
            
            #line default
            #line hidden
            
            #line 1381 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1382 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcRetryDuration());
            
            #line default
            #line hidden
            
            #line 1388 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the retry timeout row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblRetryTimeout() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblRetryTimeout = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1390 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblRetryTimeout";
            
            #line 1392 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the textbox bound to RetryTimeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictextbox_ascx @__BuildControlcRetryTimeout() {
            global::uc_generictextbox_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictextbox_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictextbox_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictextbox_ascx();
            }
            this.cRetryTimeout = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cRetryTimeout";
            
            #line 1395 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.FieldName = "RetryTimeout";
            
            #line default
            #line hidden
            
            #line 1396 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the retry timeout row, with OutputID and CSS class inputtext.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerRetryTimeout() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerRetryTimeout = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1398 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputID = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "GenericContainerRetryTimeout";
            
            #line 1399 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1401 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1402 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblRetryTimeout());
            
            #line default
            #line hidden
            
            #line 1407 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 1408 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcRetryTimeout());
            
            #line default
            #line hidden
            
            #line 1414 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the retry grid. It holds the duration row and then the timeout row, and sets no
        /// OutputId. It fills the second row of the schedule table, under gGridSchedule.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgGridRetry() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gGridRetry = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridRetry";
            
            #line 1434 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1435 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerRetryDuration());
            
            #line default
            #line hidden
            
            #line 1442 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 1443 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerRetryTimeout());
            
            #line default
            #line hidden
            
            #line 1450 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the h5 heading above the profile grid and the gFilter block. Its text is not set
        /// in the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlfiltersTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.filtersTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "filtersTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the profile row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblProfile() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblProfile = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1460 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblProfile";
            
            #line 1461 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the profile select. At domready the CssArea script calls hide on $('cProfiles')
        /// when startUpData.isOffline is truthy, so renaming this ID would leave the select visible
        /// for offline networks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericselect_ascx @__BuildControlcProfiles() {
            global::uc_genericselect_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericselect_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericselect_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericselect_ascx();
            }
            this.cProfiles = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cProfiles";
            
            #line 1464 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyKey = "Id";
            
            #line default
            #line hidden
            
            #line 1465 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.PropertyToDisplay = "Name";
            
            #line default
            #line hidden
            
            #line 1466 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the profile row, with CSS class inputtext. Its children are lblProfile and then
        /// cProfiles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainerProfile() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainerProfile = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainerProfile";
            
            #line 1468 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputtext";
            
            #line default
            #line hidden
            
            #line 1469 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 1470 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblProfile());
            
            #line default
            #line hidden
            
            #line 1473 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 1474 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcProfiles());
            
            #line default
            #line hidden
            
            #line 1477 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the profile row, with OutputId set. It sits between
        /// filtersTitle and the gFilter div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgProfile() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gProfile = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gProfile";
            
            #line 1479 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 1480 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        "));
            
            #line default
            #line hidden
            
            #line 1481 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainerProfile());
            
            #line default
            #line hidden
            
            #line 1482 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header label of the filter language row, which renders inside a div hidden
        /// with display none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControllblFilterLanguage() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.lblFilterLanguage = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 1495 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsHeader = true;
            
            #line default
            #line hidden
            @__ctrl.ID = "lblFilterLanguage";
            
            #line 1497 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a text with IsBindable on and no FieldName. updateXmlFilter sets the filter
        /// root's culture attribute to en-GB whatever this control shows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_generictext_ascx @__BuildControlcCulture() {
            global::uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::uc_generictext_ascx();
            }
            this.cCulture = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "cCulture";
            
            #line 1500 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.IsBindable = true;
            
            #line default
            #line hidden
            
            #line 1502 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the filter language row, with CSS class inputarea. Its children are
        /// lblFilterLanguage and then cCulture.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericcontainer_ascx @__BuildControlGenericContainer3() {
            global::uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericcontainer_ascx();
            }
            this.GenericContainer3 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainer3";
            
            #line 1504 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.RowCssClass = "inputarea";
            
            #line default
            #line hidden
            
            #line 1505 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            
            #line 1506 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControllblFilterLanguage());
            
            #line default
            #line hidden
            
            #line 1510 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    "));
            
            #line default
            #line hidden
            
            #line 1511 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlcCulture());
            
            #line default
            #line hidden
            
            #line 1513 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the grid wrapping the language row, with OutputId set. The surrounding markup
        /// hides it with display none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_genericgrid_ascx @__BuildControlgFilterLanguage() {
            global::uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::uc_genericgrid_ascx();
            }
            this.gFilterLanguage = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gFilterLanguage";
            
            #line 1515 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.OutputId = true;
            
            #line default
            #line hidden
            
            #line 1516 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                "));
            
            #line default
            #line hidden
            
            #line 1517 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(this.@__BuildControlGenericContainer3());
            
            #line default
            #line hidden
            
            #line 1518 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                            "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the manage-filters button. It is a plain HTML input, so it gets TemplateControl
        /// and explicit attributes rather than user-control setup. Its onclick passes the cFilters
        /// id and displayDataPreview to filterManager.editData. The surrounding div hides it with
        /// display none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnManageFilters() {
            global::System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputButton))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputButton();
            }
            this.btnManageFilters = @__ctrl;
            @__ctrl.TemplateControl = this;
            
            #line 1521 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "button");
            
            #line default
            #line hidden
            // The type and onclick attributes are set through IAttributeAccessor and the ID is set
            // here, so all three render on the input element.
            @__ctrl.ID = "btnManageFilters";
            // An empty Value gives the button no caption.
            @__ctrl.Value = "";
            
            #line 1521 "settings_scheduler_actions_aspx.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "javascript: filterManager.editData(\'cFilters\', displayDataPreview);");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates a Label web control. ApplyStyleSheetSkin applies the page's style sheet theme
        /// skin, if any, before the ID is set. It renders next to the appliesToAllDevices checkbox
        /// in the header row of gridFilterArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblColSelectAllDevices() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.lblColSelectAllDevices = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblColSelectAllDevices";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates an empty Literal inside the right-floated filter-container div of the grid
        /// header row. Any Text the page class assigns renders there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralDeviceSearch() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.literalDeviceSearch = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalDeviceSearch";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the device grid, which sets Level2CheckedOnOnLine and Level3CheckedOnOnLine. The
        /// script finds device checkboxes as tr.hdwInterfaceChild input.sgnSelector and interface
        /// checkboxes as tr.hdwInterface input.sgnSelector, both inside
        /// div.wrpSuperGridNetworkTable. Example: chkdev_2_1.7 becomes 2:1.7, giving interface 2:1
        /// and address 7, and chkifc_2_1 becomes 2:1. Only the first underscore becomes a colon,
        /// because string replace with a string pattern changes a single occurrence.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            global::uc_networkgridcontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_networkgridcontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_networkgridcontrol_ascx))));
            }
            else {
                @__ctrl = new global::uc_networkgridcontrol_ascx();
            }
            this.NetworksGrid1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "NetworksGrid1";
            
            #line 1567 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.Level2CheckedOnOnLine = true;
            
            #line default
            #line hidden
            
            #line 1568 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.Level3CheckedOnOnLine = true;
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for ContentArea. It renders the startup data, the offline-network script, the
        /// javascriptArrays literal and the message control. Then comes a two-column table: the
        /// record list on the left and, on the right, the detail blockquote with every grid, the
        /// parameters and times tables, and the filter block. The control builders are called in
        /// document order, so the order of these calls is the render order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 1469 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            
            #line default
            #line hidden
            
            #line 1538 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlLiteralJsStartupData());
            
            #line default
            #line hidden
            
            #line 1540 "settings_scheduler_actions_aspx.aspx"
            // Inline script that calls offlineNetworkExt.Helpers.initialize with
            // startUpData.isOffline at domready. The same flag makes the CssArea script hide
            // cProfiles.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
     <script language=""JavaScript"" type=""text/JavaScript"">
            //<![CDATA[

               window.addEvent('domready', function () {
                   offlineNetworkExt.Helpers.initialize(startUpData.isOffline);
               });

            //]]>
    </script>

    "));
            
            #line default
            #line hidden
            
            #line 1549 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControljavascriptArrays());
            
            #line default
            #line hidden
            
            #line 1550 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 1561 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlGeneralMessage1());
            
            #line default
            #line hidden
            
            #line 1565 "settings_scheduler_actions_aspx.aspx"
            // Opens the page layout: the boxSettingsAccountsGroups div with bottom padding, the
            // wkaDataEntry table, and the 270px record-list cell whose blockquote holds the list
            // heading and gGridScheduledActions.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsAccountsGroups\" style=\"padding-bottom: 200px\">\r\n        <t" +
                        "able class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordList\"" +
                        " style=\"width: 270px\">\r\n                    <blockquote id=\"boxAlarmCategoriesList" +
                        "\" class=\"list\">\r\n                        "));
            
            #line default
            #line hidden
            
            #line 1575 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlscheduledActionListTitle());
            
            #line default
            #line hidden
            
            #line 1578 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            
            #line default
            #line hidden
            
            #line 1579 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridScheduledActions());
            
            #line default
            #line hidden
            
            #line 1635 "settings_scheduler_actions_aspx.aspx"
            // Closes the list cell and opens the wdeRecordDetail cell. Every remaining control
            // builder in this method adds to that cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n                <td class=\"wd" +
                        "eRecordDetail\"> \r\n                                "));
            
            #line default
            #line hidden
            
            #line 1643 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlGenericClientServerConnector1());
            
            #line default
            #line hidden
            
            #line 1645 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                <blockquote id=\"boxDetail_schedule\" class=\"d" +
                        "etail\">\r\n                                 \r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1648 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlactionTitle());
            
            #line default
            #line hidden
            
            #line 1657 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1658 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridName());
            
            #line default
            #line hidden
            
            #line 1687 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1688 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridActions());
            
            #line default
            #line hidden
            
            #line 1730 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1731 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgCommand());
            
            #line default
            #line hidden
            
            #line 1767 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1768 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgArgs());
            
            #line default
            #line hidden
            
            #line 1793 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1794 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgParamMain());
            
            #line default
            #line hidden
            
            #line 1814 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1815 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgParamFileName());
            
            #line default
            #line hidden
            
            #line 1851 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1853 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgDataExportSettings());
            
            #line default
            #line hidden
            
            #line 1907 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 1908 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgDataExportFolder());
            
            #line default
            #line hidden
            
            #line 2012 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 2014 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgDataExportEmailRecipients());
            
            #line default
            #line hidden
            
            #line 2113 "settings_scheduler_actions_aspx.aspx"
            // Static table with id gParameters. The parametersTitle heading and all the
            // parameter-entry markup that follows sit in its single cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    <table id=\'gParameters\'>\r\n                                     " +
                        "   <tr>\r\n                                            <td>\r\n                             " +
                        "                   "));
            
            #line default
            #line hidden
            
            #line 2117 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlparametersTitle());
            
            #line default
            #line hidden
            
            #line 2118 "settings_scheduler_actions_aspx.aspx"
            // Hidden text input cParam, followed by the add panel. The label and value inputs are
            // plain HTML addressed only by id, and the add link has the id parameters_add_btn.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                <input type=\"text\" name=\'cParam\' id=\'c" +
                        "Param\' style=\"display: none\" />\r\n                                                <div" +
                        " id=\'parameters_add_panel\'>\r\n                                                    <div" +
                        " style=\"margin-top: 4px\">\r\n                                                        "));
            
            #line default
            #line hidden
            
            #line 2125 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlparam_new_label());
            
            #line default
            #line hidden
            
            #line 2127 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        <input type=\"text\" style=\"float" +
                        ": left; width: 125px;\" id=\'parameters_add_input_label\' />\r\n" +
                        "                                                        "));
            
            #line default
            #line hidden
            
            #line 2129 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlparam_case_sensitive());
            
            #line default
            #line hidden
            
            #line 2133 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        <div style=\'clear: both;\'>\r" +
                        "\n                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </div>\r\n" +
                        "                                                    </div>\r\n" +
                        "                                                    <div style=\"margin-top: 4px\">\r\n" +
                        "                                                        "));
            
            #line default
            #line hidden
            
            #line 2138 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlparam_new_value());
            
            #line default
            #line hidden
            
            #line 2140 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                        <input type=""text"" style=""float: left; width: 100px;"" id='parameters_add_input_value' />
                                                        <a id='parameters_add_btn' href='#'>
                                                            <img alt=""Overwrite"" src=""../media/img/Others/ActionSheduler/add_btn.gif"" /></a>
                                                        <div style='clear: both;'>
                                                            <!--&nbsp;-->
                                                        </div>
                                                    </div>
                                                </div>
                                                <div id='parameters_message_panel'>
                                                    <div class='generalmessage message'>
                                                        "));
            
            #line default
            #line hidden
            
            #line 2152 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlparam_emptyMessage());
            
            #line default
            #line hidden
            
            #line 2154 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    </div>\r\n                                     " +
                        "           </div>\r\n                                                <div id=\'param" +
                        "eters_list_panel\'>\r\n                                                    <!--&nbsp;-->" +
                        "\r\n                                                </div>\r\n                               " +
                        "             </td>\r\n                                        </tr>\r\n                " +
                        "                    </table>\r\n                                    <div style=\"pad" +
                        "ding: 5px; max-width: 400px;\">\r\n                                        <quote " +
                        "class=\"generalmessage actionfeedback\" id=\"warningParameters\">\r\n                       " +
                        "                     <p id=\"warningParametersText\">\r\n                                 " +
                        "               <!--&nbsp;-->\r\n                                            </p>\r\n " +
                        "                                       </quote>\r\n                                    " +
                        "</div>\r\n                                       "));
            
            #line default
            #line hidden
            
            #line 2173 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlscheduleTitle());
            
            #line default
            #line hidden
            
            #line 2175 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                    <table>
                                        <tr>
                                            <td>
                                                    "));
            
            #line default
            #line hidden
            
            #line 2177 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridSchedule());
            
            #line default
            #line hidden
            
            #line 2283 "settings_scheduler_actions_aspx.aspx"
            // Closes the schedule grid's cell and opens a cell spanning two rows for execution
            // times and days. Because of that span, gGridRetry in the next row appears under
            // gGridSchedule, beside the times and days table.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                       " +
                        "         <td rowspan=\"2\" class=\"execution-times-td-container\">\r\n                   " +
                        "                                 <table>\r\n                                            " +
                        "            <tbody>\r\n                                                            " +
                        "    <tr>\r\n                                                                       " +
                        " <td id=\"panel_times\" style=\"width: auto\">\r\n                                      " +
                        "                              "));
            
            #line default
            #line hidden
            
            #line 2287 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlexcecutionTimesTitle());
            
            #line default
            #line hidden
            
            #line 2288 "settings_scheduler_actions_aspx.aspx"
            // Hidden text input cTimes, followed by the times message panel. It mirrors the cParam
            // layout of the parameters table.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"
                                                                    <input type=""text"" name='cTimes' id='cTimes' style=""display: none"" />
                                                                    <div id='times_message_panel'>
                                                                        <div class='generalmessage message'>
                                                                            "));
            
            #line default
            #line hidden
            
            #line 2291 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControltime_emptyMessage());
            
            #line default
            #line hidden
            
            #line 2295 "settings_scheduler_actions_aspx.aspx"
            // Closes the times cell, including the empty times_list_panel, and opens the 220px
            // panel_days cell that holds the days heading and gGridDays.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                        </div>\r\n                " +
                        "                                                    </div>\r\n                          " +
                        "                                          <div id=\'times_list_panel\'>\r\n           " +
                        "                                                 <!--&nbsp;-->\r\n                     " +
                        "                                               </div>\r\n                           " +
                        "                                     </td>\r\n                                       " +
                        "                 <td id=\"panel_days\" style=\"width: 220px\">\r\n                        " +
                        "                                            "));
            
            #line default
            #line hidden
            
            #line 2300 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControldayOfTheWeekTitle());
            
            #line default
            #line hidden
            
            #line 2302 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                    "));
            
            #line default
            #line hidden
            
            #line 2303 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridDays());
            
            #line default
            #line hidden
            
            #line 2364 "settings_scheduler_actions_aspx.aspx"
            // Closes the days table and its spanning cell, then opens the second row of the
            // schedule table, where gGridRetry goes.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                                </td>\r\n             " +
                        "                                               </tr>\r\n                                 " +
                        "                           </tbody>\r\n                                             " +
                        "       </table>\r\n                                                </td>\r\n" +
                        "\r\n                                            </t" +
                        "r>\r\n                                            <tr>\r\n                             " +
                        "                <td>\r\n                                                    "));
            
            #line default
            #line hidden
            
            #line 2380 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgGridRetry());
            
            #line default
            #line hidden
            
            #line 2533 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                              </td>\r\n                                       " +
                        "     </tr>\r\n                                        </table>\r\n                     " +
                        "               "));
            
            #line default
            #line hidden
            
            #line 2544 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlfiltersTitle());
            
            #line default
            #line hidden
            
            #line 2545 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    "));
            
            #line default
            #line hidden
            
            #line 2556 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgProfile());
            
            #line default
            #line hidden
            
            #line 2567 "settings_scheduler_actions_aspx.aspx"
            // Opens the gFilter div and a hidden div around the language grid. That grid's
            // controls still render, only out of sight.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                    <div id=\"gFilter\">\r\n                            " +
                        "            <div style=\"display:none\">\r\n                                        " +
                        "    "));
            
            #line default
            #line hidden
            
            #line 2570 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlgFilterLanguage());
            
            #line default
            #line hidden
            
            #line 2572 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                                     " +
                        "   <div style=\"display:none\">\r\n                                            "));
            
            #line default
            #line hidden
            
            #line 2574 "settings_scheduler_actions_aspx.aspx"
            // Worked example of updateXmlFilter. Interface 2:1 is fully checked, with devices
            // 2:1.7 and 2:1.8. Interface 3:1 has only 3:1.4 checked and another device unchecked.
            // The selector gets <interface id="2:1"/> and then <interface id="3:1"><device
            // address="4"/></interface>. Devices are written only under interfaces whose own box
            // is unchecked. A new interface node starts whenever a checked device's interface
            // differs from the previous one's, so only consecutive devices share a node.
            @__parser.AddParsedSubObject(this.@__BuildControlbtnManageFilters());
            
            #line default
            #line hidden
            
            #line 2576 "settings_scheduler_actions_aspx.aspx"
            // The hidden cFilters textarea stores the filter. getXMLFilters parses its value and
            // writes back a base filter with one empty selector only when the value is exactly
            // empty. The markup's initial text decodes to <empty/>, which is not empty.
            // updateXmlFilter appends one new selector; if no device or interface box is checked,
            // it empties the textarea and stops. Otherwise it sets the root's culture attribute to
            // en-GB and writes the serialized XML back, using xmlDoc.xml when the browser provides
            // it and XMLSerializer otherwise.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                                     " +
                        "   <textarea name=\"cFilters\" style=\"display: none; height:100px;\" id=\"cFilters\" cols" +
                        "=\"30\" rows=\"80\">&lt;empty/&gt;</textarea>\r\n                                        <" +
                        "div id=\'treeFilterArea\' style=\"display:none\">\r\n                                     " +
                        "       <!--&nbsp;-->\r\n                                        </div>\r\n               " +
                        "                         <div id=\'gridFilterArea\'>\r\n                                " +
                        "            <table style=\"width:100%\">\r\n                                           " +
                        "     <tr  class=\"device-alarm-grid-head-tr\">\r\n                                      " +
                        "              <td>\r\n                                                             " +
                        "           <input type=\"checkbox\" id=\"appliesToAllDevices\" name=\"appliesToAllDevices\"/>\r\n   " +
                        "                                                     "));
            
            #line default
            #line hidden
            
            #line 2581 "settings_scheduler_actions_aspx.aspx"
            // Sits beside the appliesToAllDevices checkbox, which drives manageDevicesSelection.
            // That function first checks select-all and every interface that owns at least one
            // device row, clears interfaces without devices and re-enables each interface box.
            // Each unchecked device then clears select-all and its own interface. An interface
            // stays checked only if all its devices are; select-all stays checked only if no
            // device is unchecked, including a grid with none. If the checkbox is missing, a
            // throwaway object takes its place. Clicking it sets every device box to its state.
            @__parser.AddParsedSubObject(this.@__BuildControllblColSelectAllDevices());
            
            #line default
            #line hidden
            
            #line 2585 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                         \r\n                                               " +
                            "         <div style=\"float:right;display:inline-block\" class=\"filter-containe" +
                            "r\">\r\n                                                            "));
            
            #line default
            #line hidden
            
            #line 2586 "settings_scheduler_actions_aspx.aspx"
            // The search literal sits in the right-floated div of the grid header row, next to the
            // select-all checkbox and its label.
            @__parser.AddParsedSubObject(this.@__BuildControlliteralDeviceSearch());
            
            #line default
            #line hidden
            
            #line 2588 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                        </div>\r\n                                " +
                        "                   </td>\r\n                                               </tr>\r\n                             " +
                        "                   <tr>\r\n                                                    <td>" +
                        "\r\n                                                         "));
            
            #line default
            #line hidden
            
            #line 2593 "settings_scheduler_actions_aspx.aspx"
            // The device grid fills the second row of the gridFilterArea table. At domready the
            // script sets
            // mySuperGridNetworkTable.deviceSelectionTriggersInterfaceAutoCheckWhenAllOfItsDevicesAraChecked
            // to true before attaching its own device and interface handlers.
            @__parser.AddParsedSubObject(this.@__BuildControlNetworksGrid1());
            
            #line default
            #line hidden
            
            #line 2603 "settings_scheduler_actions_aspx.aspx"
            // Hidden cPreSelectedDeviceIds holds a comma-separated list of device ids, such as
            // 2:1.7,3:1.4. preSelectDeviceIdsOnGrid checks exactly the listed devices, unchecks
            // all others and then runs manageDevicesSelection; it runs at domready and when this
            // field changes. An empty value splits to one empty string, which matches no device,
            // so every box ends unchecked. It does not call updateXmlFilter, so cFilters changes
            // only on the next user action or save.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                                    </td>\r\n                             " +
                        "                   </tr>\r\n                                            </table>\r\n   " +
                        "                                     </div>\r\n                                       " +
                        " <div id=\'gridFilterAreaHiddenFields\' style=\"display:none\">\r\n                       " +
                        "                         <input type=\"text\" name=\"cPreSelectedDeviceIds\" id=\"cPre" +
                        "SelectedDeviceIds\" style=\"width:100%;\" /><br />\r\n                                     " +
                        "   </div>\r\n                                    </div>\r\n                             " +
                        "   </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n" +
                        "    </div>\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the scheduler sub-tab menu, the only control in SubtabsArea. Only an ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_subtabmenuscheduler_ascx @__BuildControlSubtabMenuScheduler1() {
            global::uc_subtabmenuscheduler_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_subtabmenuscheduler_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_subtabmenuscheduler_ascx))));
            }
            else {
                @__ctrl = new global::uc_subtabmenuscheduler_ascx();
            }
            this.SubtabMenuScheduler1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuScheduler1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for SubtabsArea: whitespace, the sub-tab menu, then a newline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 2624 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 2625 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlSubtabMenuScheduler1());
            
            #line default
            #line hidden
            
            #line 2640 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the page title control, the only control in PageTitleArea. Only an ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template for PageTitleArea: whitespace, the title control, then a newline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 2642 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            
            #line 2643 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(this.@__BuildControlPageTitle1());
            
            #line default
            #line hidden
            
            #line 2658 "settings_scheduler_actions_aspx.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        /// <summary>
        /// Builds the page's top level. It sets the master page and client id mode, lets the page
        /// set its culture, then registers one template per master placeholder. The templates' own
        /// builders run only when the master instantiates them, so none of the control fields exist
        /// until then. Each placeholder name must match a content placeholder of
        /// WorkingArea.master, or ASP.NET reports an error when it applies the master.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_scheduler_actions_aspx @__ctrl) {
            
            #line 8 "settings_scheduler_actions_aspx.aspx"
            // Must be set during tree building, before the master is applied. It names the same
            // master as entry 17 of the dependency list.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            
            #line 12 "settings_scheduler_actions_aspx.aspx"
            // Static mode makes each control's client id equal its ID, which is why the script can
            // find elements such as cExportEmailRecipients, cProfiles and ToolBar1 by their plain
            // IDs. Switching modes would change the rendered ids and break those lookups.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            
            #line default
            #line hidden
            
            #line 13 "settings_scheduler_actions_aspx.aspx"
            // InitializeCulture is the Page hook for setting Culture and UICulture. Calling it
            // here, before any template is registered, means the culture is in place before any
            // child control is built.
            this.InitializeCulture();
            
            #line default
            #line hidden
            
            #line 15 "settings_scheduler_actions_aspx.aspx"
            // Each CompiledTemplateBuilder wraps one of the builder methods above. The seven
            // registrations are ScriptArea, ToolbarArea, TopForm, CssArea, ContentArea,
            // SubtabsArea and PageTitleArea, in that order.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            
            #line default
            #line hidden
            
            #line 22 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            
            #line default
            #line hidden
            
            #line 35 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
            
            #line default
            #line hidden
            
            #line 76 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlcssContent)));
            
            #line default
            #line hidden
            
            #line 1467 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            
            #line default
            #line hidden
            
            #line 2623 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            
            #line default
            #line hidden
            
            #line 2641 "settings_scheduler_actions_aspx.aspx"
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            
            #line default
            #line hidden
            
            #line 2665 "settings_scheduler_actions_aspx.aspx"
            // Six newline literals follow, added directly to the page itself rather than to a
            // template, one for each blank gap after the last content block.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 2666 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 2667 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 2668 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 2669 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
            
            #line 2670 "settings_scheduler_actions_aspx.aspx"
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Page setup hook. The base runs first, then the control tree is built, then the cached
        /// dependencies from the constructor are attached. The static field is always set by now
        /// because this instance's constructor has already run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Builds the tree on this same instance. The method takes the page as a parameter and
            // also uses this, and both refer to the same object.
            this.@__BuildControlTree(this);
            // Reuses the dependency object cached by the first instance, so later requests skip
            // the path conversion.
            this.AddWrappedFileDependencies(global::ASP.settings_scheduler_actions_aspx.@__fileDependencies);
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        /// <summary>
        /// Returns a fixed value for this page type that does not depend on the instance. Base page
        /// machinery reads it through this override.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1272352175;
        }
        
        /// <summary>
        /// Entry point of IHttpHandler. It passes the context straight to the base page, which runs
        /// the page life cycle and so calls FrameworkInitialize.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
