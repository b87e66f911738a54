namespace ASP {
    public class settings_networks_offline_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Offline, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static bool __initialized;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_offline_aspx() {
            this.AppRelativeVirtualPath = "~/Settings/Networks_Offline.aspx";
            if ((ASP.settings_networks_offline_aspx.__initialized == false)) {
                string[] dependencies = new string[14];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/Settings/Networks_Offline.aspx";
                dependencies[2] = "~/UC/PopupGenericFrame.ascx";
                dependencies[3] = "~/UC/NetworkGridControl.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/Settings/Networks_Offline_UcToolbar.ascx";
                dependencies[8] = "~/UC/PopupStartStop.ascx";
                dependencies[9] = "~/UC/LiteralPageJsonStartupData.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                dependencies[11] = "~/UC/SubtabItem.ascx";
                dependencies[12] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[13] = "~/UC/NetworkFilter.ascx";
                ASP.settings_networks_offline_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_networks_offline_aspx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlScript1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/offli" +
                    "nenetworks.js\"></script> \r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.settings_networks_offline_uctoolbar_ascx __BuildControlToolBar1() {
            ASP.settings_networks_offline_uctoolbar_ascx ctrl;

            ctrl = new ASP.settings_networks_offline_uctoolbar_ascx();

            this.ToolBar1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "ToolBar1";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n\r\n\r\n        <style type=\"text/css\">\r\n        \r\n            table.sgnDevicesT" +
                    "able tr.row-selected th, \r\n            table.sgnDevicesTable tr.row-select" +
                    "ed td {\r\n                background-color:#FFFF99 /* #f7f75a; */\r\n            }" +
                    "\r\n\r\n            .filter-area-edit-button {\r\n                    width: 22px;\r\n  " +
                    "                  height: 22px;\r\n                    background-position: 4px 2" +
                    "px;\r\n                    background-repeat: no-repeat;\r\n                    border" +
                    ": 0px solid;\r\n                    background-color: transparent;\r\n                " +
                    "    cursor: pointer;\r\n                    margin: 2px;\r\n                    outline" +
                    ": none;\r\n            }\r\n\r\n            \r\n\r\n        a.watInterfaceAdd {\r\n         " +
                    "       background-image: url(/media/img/Toolbar/SaveData.png);\r\n        }\r\n\r\n   " +
                    "     a.button-with-image:hover {\r\n            color: #DE701D;\r\n        }\r\n\r\n    " +
                    "    a.button-with-image {\r\n            height: 18px;\r\n            margin: 8px 10" +
                    "px 0px 10px;\r\n            padding: 6px 15px 6px 28px;\r\n            display: -moz-" +
                    "inline-stack;\r\n            display: inline-block;\r\n            font-size: 10px;" +
                    "\r\n            line-height: 10px;\r\n            font-weight: bold;\r\n            co" +
                    "lor: #333333;\r\n            background-color: transparent;\r\n            backgroun" +
                    "d-repeat: no-repeat;\r\n            background-position: 6px 4px;\r\n        }\r\n\r\n   " +
                    "     #ButtonManageOfflineSite {\r\n                background-image: url(\'/media/im" +
                    "g/Networks/Devices/EditDevice.png\');\r\n            }\r\n\r\n        #ButtonTemplateI" +
                    "mportExport {\r\n                background-image: url(\'/media/img/Networks/Devices" +
                    "/EditDevice.png\');\r\n            } \r\n\r\n        </style>\r\n\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            ASP.settings_networks_offline_uctoolbar_ascx ctrl;

            ctrl = this.__BuildControlToolBar1();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("\r\n\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl1);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink() {
            System.Web.UI.WebControls.Literal ctrl;

            ctrl = new System.Web.UI.WebControls.Literal();

            this.modalPopupCSSLink = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ID = "modalPopupCSSLink";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlCss1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            System.Web.UI.WebControls.Literal ctrl;

            ctrl = this.__BuildControlmodalPopupCSSLink();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/media/css/styleScrollableGrid.css\" type=\"te" +
                    "xt/css\" media=\"screen\" />\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl1);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_popupstartstop_ascx __BuildControlpopupStartStop() {
            ASP.uc_popupstartstop_ascx ctrl;

            ctrl = new ASP.uc_popupstartstop_ascx();

            this.popupStartStop = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "popupStartStop";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_popupgenericframe_ascx __BuildControlpopupGenericFrame() {
            ASP.uc_popupgenericframe_ascx ctrl;

            ctrl = new ASP.uc_popupgenericframe_ascx();

            this.popupGenericFrame = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "popupGenericFrame";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControltopForm(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            ASP.uc_popupstartstop_ascx ctrl;

            ctrl = this.__BuildControlpopupStartStop();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl1);

            ASP.uc_popupgenericframe_ascx ctrl1;

            ctrl1 = this.__BuildControlpopupGenericFrame();

            __parser.AddParsedSubObject(ctrl1);

            System.Web.UI.LiteralControl __tmplLiteralControl2 = new System.Web.UI.LiteralControl("\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl2);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlLabelOfflineSite() {
            System.Web.UI.WebControls.Label ctrl;

            ctrl = new System.Web.UI.WebControls.Label();

            this.LabelOfflineSite = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ApplyStyleSheetSkin(this.Page);

            ctrl.ID = "LabelOfflineSite";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList __BuildControlDropDownListOfflineSiteSelection() {
            System.Web.UI.WebControls.DropDownList ctrl;

            ctrl = new System.Web.UI.WebControls.DropDownList();

            this.DropDownListOfflineSiteSelection = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ApplyStyleSheetSkin(this.Page);

            ctrl.ID = "DropDownListOfflineSiteSelection";

            ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Enabled;

            ctrl.EnableViewState = true;

            ctrl.AutoPostBack = true;

            ctrl.SelectedIndexChanged -= new System.EventHandler(this.DropDownListOfflineSiteSelection_SelectedIndexChanged);

            ctrl.SelectedIndexChanged += new System.EventHandler(this.DropDownListOfflineSiteSelection_SelectedIndexChanged);

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.LinkButton __BuildControlButtonManageOfflineSite() {
            System.Web.UI.WebControls.LinkButton ctrl;

            ctrl = new System.Web.UI.WebControls.LinkButton();

            this.ButtonManageOfflineSite = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ApplyStyleSheetSkin(this.Page);

            ctrl.ID = "ButtonManageOfflineSite";

            ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "button-with-image");

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlLabelApplicationTemplateHeader() {
            System.Web.UI.WebControls.Label ctrl;

            ctrl = new System.Web.UI.WebControls.Label();

            this.LabelApplicationTemplateHeader = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ApplyStyleSheetSkin(this.Page);

            ctrl.ID = "LabelApplicationTemplateHeader";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.LinkButton __BuildControlButtonTemplateImportExport() {
            System.Web.UI.WebControls.LinkButton ctrl;

            ctrl = new System.Web.UI.WebControls.LinkButton();

            this.ButtonTemplateImportExport = ctrl;

            ctrl.TemplateControl = this;

            ctrl.ApplyStyleSheetSkin(this.Page);

            ctrl.ID = "ButtonTemplateImportExport";

            ctrl.Visible = true;

            ctrl.CssClass = "button-with-image watTemplateImportExport";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_networkfilter_ascx __BuildControlNetworkFilter1() {
            ASP.uc_networkfilter_ascx ctrl;

            ctrl = new ASP.uc_networkfilter_ascx();

            this.NetworkFilter1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "NetworkFilter1";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n\r\n     <h6>");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            System.Web.UI.Control ctrl;

            ctrl = this.__BuildControlLabelOfflineSite();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("</h6>\r\n        <table class=\"selectors\">\r\n            <tr>\r\n                <td>\r\n      " +
                    "              ");
            __parser.AddParsedSubObject(__tmplLiteralControl1);

            System.Web.UI.Control ctrl1;

            ctrl1 = this.__BuildControlDropDownListOfflineSiteSelection();

            __parser.AddParsedSubObject(ctrl1);

            System.Web.UI.LiteralControl __tmplLiteralControl2 = new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                 <" +
                    "td>\r\n                    ");
            __parser.AddParsedSubObject(__tmplLiteralControl2);

            System.Web.UI.Control ctrl2;

            ctrl2 = this.__BuildControlButtonManageOfflineSite();

            __parser.AddParsedSubObject(ctrl2);

            System.Web.UI.LiteralControl __tmplLiteralControl3 = new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n           \r\n        </table>\r\n\r\n " +
                    "    <h6>");
            __parser.AddParsedSubObject(__tmplLiteralControl3);

            System.Web.UI.Control ctrl3;

            ctrl3 = this.__BuildControlLabelApplicationTemplateHeader();

            __parser.AddParsedSubObject(ctrl3);

            System.Web.UI.LiteralControl __tmplLiteralControl4 = new System.Web.UI.LiteralControl("</h6>\r\n        <table class=\"selectors\">\r\n            <tr>\r\n                <td>\r\n" +
                    "                    <select id=\"selectTemplate\" name=\"selectTemplate\">\r\n\r\n    " +
                    "                </select>\r\n                </td>\r\n            </tr>\r\n      " +
                    "       <tr>\r\n                <td>\r\n                  <!-- watTemplateImportExp" +
                    "ort is required for wiring click event -->\r\n                  ");
            __parser.AddParsedSubObject(__tmplLiteralControl4);

            System.Web.UI.Control ctrl4;

            ctrl4 = this.__BuildControlButtonTemplateImportExport();

            __parser.AddParsedSubObject(ctrl4);

            System.Web.UI.LiteralControl __tmplLiteralControl5 = new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n\r\n   " +
                    " ");
            __parser.AddParsedSubObject(__tmplLiteralControl5);

            System.Web.UI.Control ctrl5;

            ctrl5 = this.__BuildControlNetworkFilter1();

            __parser.AddParsedSubObject(ctrl5);

            System.Web.UI.LiteralControl __tmplLiteralControl6 = new System.Web.UI.LiteralControl("\r\n\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl6);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_literalpagejsonstartupdata_ascx __BuildControlLiteralJsStartupData() {
            ASP.uc_literalpagejsonstartupdata_ascx ctrl;

            ctrl = new ASP.uc_literalpagejsonstartupdata_ascx();

            this.LiteralJsStartupData = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "LiteralJsStartupData";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx ctrl;

            ctrl = new ASP.uc_generalmessage_ascx();

            this.GeneralMessage1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "GeneralMessage1";

            ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Info;

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_networkgridcontrol_ascx __BuildControlNetworksGrid1() {
            ASP.uc_networkgridcontrol_ascx ctrl;

            ctrl = new ASP.uc_networkgridcontrol_ascx();

            this.NetworksGrid1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "NetworksGrid1";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.Control ctrl;

            ctrl = this.__BuildControlLiteralJsStartupData();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.Control ctrl1;

            ctrl1 = this.__BuildControlGeneralMessage1();

            __parser.AddParsedSubObject(ctrl1);

            System.Web.UI.Control ctrl2;

            ctrl2 = this.__BuildControlNetworksGrid1();

            __parser.AddParsedSubObject(ctrl2);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent3));
        }

        private void __RenderContent3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
    __w.Write("\r\n\r\n    ");

   parameterContainer.Controls[0].RenderControl(__w);

    __w.Write(@"

    <script language=""JavaScript"" type=""text/JavaScript"">
            //<![CDATA[

        window.addEvent('domready', function () {
            offlineNetworkExt.Helpers.initialize(startUpData.isOffline);
            networkExt.gridExt.initialize();
        });

           var networkExt = networkExt || {};

           networkExt.gridExt = (function () {  // networkExt.gridExt BEGIN

               // PRIVATE FIELDS
               var _selectTemplates = null;
               var _linkButtonGridExpandAll = null;
               var _linkButtonGridCollapseAll = null; 
               var _linkButtonGridClearFilter = null;
               var _linkButtonContextActionApplyTemplateToDevices = null;
               var _linkButtonContextDeleteTemplate = null;
               var _linkButtonContextActionSaveDevicesDescription = null;
               var _linkButtonContextActionCopyDevice = null;
               var _linkButtonContextActionDeleteDevices = null;
               var _linkButtonContextActionCancel = null;
               var _linkButtonEditDevicesDescription = null;
               var _linkButtonDeleteDevices = null;
               var _linkButtonImportExportTemplate = null; 
               // new for offline network
               var _linkButtonInterfaceAdd = null;  
               var _linkButtonDeviceAdd = null;
               var _linkButtonApplyNetwork = null;
               var _buttonManageOfflineSite = null;

               // acquisition running is a special state wich disables 
               var STATE_ACQUISITION_RUNNING = ""state_acquisition_running"";
               // the initial state when acquisition is not running
               var STATE_INITIAL = ""state_initial"";
               // the combo templete has a selection
               var STATE_TEMPLATE_SELECTED = ""state_template_selected"";
               // the used clicked edit on the toolbar
               var STATE_EDIT = ""state_edit"";
               // the used clicked remove devices on the toolbar
               var STATE_DELETE_DEVICES = ""state_delete_devices"";
               // the user clicked on a row copy icon
               var STATE_COPYING = ""state_copying"";

               var _state = STATE_ACQUISITION_RUNNING; // initial default state, is suddenly modified in initialize

               return {
                   initialize: initialize,
               }

               function initialize() {

                   _selectTemplates = document.getElement('#selectTemplate');
                   _linkButtonGridExpandAll = $$('.watGridExpandAll')[0];
                   _linkButtonGridCollapseAll = $$('.watGridCollapseAll')[0];
                   _linkButtonGridClearFilter = document.getElement('td.dosome a.watGridClearFilter');

                   _linkButtonContextActionApplyTemplateToDevices = $$('a.watContextActionApplyTemplateToDevices')[0];
                   _linkButtonContextDeleteTemplate               = $$('a.watGenericDelete')[0];
                   _linkButtonContextActionSaveDevicesDescription = $$('a.watContextActionSaveDevicesDescription')[0];
                   _linkButtonContextActionCopyDevice             = $$('a.watContextActionCopyDevice')[0];
                   _linkButtonContextActionDeleteDevices          = $$('a.watContextActionDeleteDevices')[0];
                   _linkButtonContextActionCancel                 = $$('a.watContextActionCancel')[0];

                   _linkButtonEditDevicesDescription = $$('a.watEditDevicesDescription')[0];
                   _linkButtonDeleteDevices = $$('a.watDeleteDevices')[0];
                   _linkButtonImportExportTemplate = $$('a.watTemplateImportExport')[0]; 

                   // 
                   _linkButtonInterfaceAdd = $$('a.watInterfaceAdd')[0];
                   _linkButtonDeviceAdd = $$('a.watDeviceAdd')[0];
                   _linkButtonApplyNetwork = $$('a.watApplyOfflineNetwork')[0];
                   _buttonManageOfflineSite = $$('#ButtonManageOfflineSite')[0];

                   wireToolbarEvent();
                   wireEditAndCopyDeviceInGridRowButtonClickedEvent();
                   wireDeviceCheckboxCheckedCahngedEvent();

                   fillTemplateDropDownAndWireEvents();

                   setStateByUserInput();
                   setVisibilityByState();
               }

               // EVENT WIRING     

               function fillTemplateDropDownAndWireEvents() {
                   // first row ""initialEmptyTemplate"" is always present
                   var optionEl = new Element('option', {
                       text: startUpData.initialEmptyTemplate.TemplateName,
                       value: -1 // a value to detect the initialEmptyTemplate
                   });
                   optionEl.inject(_selectTemplates);

                   var index = 0; // correspond to the zero based position on array of templates

                   startUpData.templates.each(function (template) {
                       var optionEl = new Element('option', {
                           text: template.TemplateName,
                           value: index
                       });

                       optionEl.inject(_selectTemplates);

                       index++;
                   });

                   // wire the event after the select was popupulated by data
                   _selectTemplates.addEvent('change', function (event) {
                       setStateByUserInput();
                       setVisibilityByState();
                   });

               } // fillTemplateDropDownAndWireEvents

               function wireToolbarEvent() {
                   if (_linkButtonContextActionCancel) {
                       _linkButtonContextActionCancel.addEvent('click', onContextActionCancel);
                       _linkButtonContextActionCancel.onclick = function () { return false; };
                   }

                   if (_linkButtonContextActionApplyTemplateToDevices) {
                       _linkButtonContextActionApplyTemplateToDevices.addEvent('click', onContextActionApplyTemplateToDevices);
                       _linkButtonContextActionApplyTemplateToDevices.onclick = function () { return false; };
                   }

                   if (_linkButtonContextDeleteTemplate) {
                       _linkButtonContextDeleteTemplate.addEvent('click', onContextActionDeleteTemplate);
                       _linkButtonContextDeleteTemplate.onclick = function () { return false; };
                   }

                   if (_linkButtonContextActionSaveDevicesDescription) {
                       _linkButtonContextActionSaveDevicesDescription.addEvent('click', onContextActionSaveDevicesDescription);
                       _linkButtonContextActionSaveDevicesDescription.onclick = function () { return false; };
                   }

                   if (_linkButtonContextActionCopyDevice) {
                       _linkButtonContextActionCopyDevice.addEvent('click', onContextActionCopyDevice);
                       _linkButtonContextActionCopyDevice.onclick = function () { return false; };
                   }

                   if (_linkButtonContextActionDeleteDevices) {
                       _linkButtonContextActionDeleteDevices.addEvent('click', onContextActionDeleteDevices);
                       _linkButtonContextActionDeleteDevices.onclick = function () { return false; };
                   }
                   
                   if (_linkButtonEditDevicesDescription) {
                       _linkButtonEditDevicesDescription.addEvent('click', onEditDevicesDescription);
                       _linkButtonEditDevicesDescription.onclick = function () { return false; };
                   }

                   if (_linkButtonDeleteDevices) {
                       _linkButtonDeleteDevices.addEvent('click', onDeleteDevices);
                       _linkButtonDeleteDevices.onclick = function () { return false; };
                   }

                   if (_linkButtonImportExportTemplate) {
                       _linkButtonImportExportTemplate.addEvent('click', onImportExportTemplate);
                       _linkButtonImportExportTemplate.onclick = function () { return false; };
                   } 

                   if (_linkButtonInterfaceAdd) {
                       _linkButtonInterfaceAdd.addEvent('click', onEditInterfaceInToolbarButtonClicked);
                       _linkButtonInterfaceAdd.onclick = function () { return false; };
                   }

                   if (_linkButtonDeviceAdd) {
                       _linkButtonDeviceAdd.addEvent('click', onAddDeviceInToolbarButtonClicked);
                       _linkButtonDeviceAdd.onclick = function () { return false; };
                   }

                   if (_linkButtonApplyNetwork) {
                       _linkButtonApplyNetwork.addEvent('click', onApplyNetworkToolbarButtonClicked);
                       _linkButtonApplyNetwork.onclick = function () { return false; };
                   }

                   if (_buttonManageOfflineSite)
                   {
                       _buttonManageOfflineSite.addEvent('click', onButtonManageOfflineSiteClicked);
                       _buttonManageOfflineSite.onclick = function () { return false; };
                   }
               }

               function wireEditAndCopyDeviceInGridRowButtonClickedEvent()
               {
                   $$('.edit-device').addEvent('click', onEditDeviceInGridRowButtonClicked);
                   $$('.copy-device').addEvent('click', onCopyDeviceInGridRowButtonClicked);
                   $$('.edit-interface').addEvent('click', onEditInterfaceInGridRowButtonClicked);
               }

               function wireDeviceCheckboxCheckedCahngedEvent() {
                   $$('.sgnSelector').addEvent('click', function (e) {
                       onDeviceCheckboxChechedChanged(e.target);
                   });
               }

               // FUNCTION THAT RESPONDS TO WIRED EVENTS


               function onContextActionCancel()
               {
                   _selectTemplates.set('value', -1);
                   setStateByUserInput();
                   setVisibilityByState();
               }

               function onEditDevicesDescription()
               {
                   _state = STATE_EDIT;
                   setVisibilityByState();
               }

               function onDeleteDevices()
               {
                   _state = STATE_DELETE_DEVICES;
                   setVisibilityByState();
               }


               function onImportExportTemplate()
               {
                   networkExt.genericPopup.openPopup(""Networks_Physical_PopupImportExportTemplate.aspx"", 700, 500, false, true);
               }

               function onEditDeviceInGridRowButtonClicked(item) {
                   var deviceId = item.target.id.replace(""editdev"", """"); // item.target.id = editdev0.00_01
                   networkExt.genericPopup.openPopup(""Networks_Offline_PopupEditDevice.aspx?deviceIdForEdit="" + deviceId, 860, 500, false, true);
               }

               function onEditInterfaceInGridRowButtonClicked(item) {
                   var interfaceId = item.target.id.replace(""editinterface"", """"); // item.target.id = editinterface999
                   openEditInterfacePopup(interfaceId);
               }

               function onEditInterfaceInToolbarButtonClicked() {
                   var interfaceId = -1; // interface id -1 means 'new'
                   openEditInterfacePopup(interfaceId);
               }

               function openEditInterfacePopup(interfaceId) {
                   networkExt.genericPopup.openPopup(""Networks_Offline_PopupAddEditInterface.aspx?interfaceIdForEdit="" + interfaceId, 700, 380, true);
               }

               function onAddDeviceInToolbarButtonClicked() {
                   networkExt.genericPopup.openPopup(""Networks_Offline_PopupAddDevice.aspx"", 700, 500, false, true);
               }

               function onApplyNetworkToolbarButtonClicked() {

                   if (confirm(startUpData.startScanConfirmMessage)) {
                       // networkExt.genericPopup.openPopup(""Networks_Offline_DiscoverProgress.aspx"", 700, 500, false, true);
                       networkExt.genericPopup.openPopup(""Networks_Offline_DiscoverStart.aspx"", 900, 500, false, true);
                   }
               }

               function onButtonManageOfflineSiteClicked() {
                   networkExt.genericPopup.openPopup(""Networks_Offline_PopupManageOfflineSites.aspx"", 700, 500, false, true);
               }
                
               function onCopyDeviceInGridRowButtonClicked(item) {

                   var inputItem = item.target;
                   var rowItem = inputItem.parent;
                   var tdItem = inputItem.parentElement;
                   rowItem.addClass(""row-highlighted-for-copy"");

                   _state = STATE_COPYING;
                   setVisibilityByState();
               }

               function onDeviceCheckboxChechedChanged(itemInput) {
                    
                   var itemTd = itemInput.parentElement;

                   var parentRow = itemInput.parent;
                   if (itemInput.checked) {
                       if (_state == STATE_COPYING)
                           parentRow.addClass('row-selected-for-paste');
                       else
                           parentRow.addClass('row-selected');
                   }
                   else {
                       parentRow.removeClass('row-selected');
                       parentRow.removeClass('row-selected-for-paste');
                   }
               }

               // FUNCTION THAT RESPONDS TO WIRED EVENTS (WRAPPING A POSTBACK)
                
               function onContextActionSaveDevicesDescription()
               {
                   networkExt.genericPopup.openPopup(""../UC/PopupGenericFrameWait.aspx"", 350, 300, true);

                   // _linkButtonContextActionSaveDevicesDescription.id
                   __doPostBack('");

   __w.Write(ToolBar1.ButtonUniqueIDForPostback(Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar.ToolbarButtonType.ActionSaveDevicesDescription));

     __w.Write("\', \'\'); \r\n               }\r\n\r\n               function onContextActionCopyDevice() {" +
             "\r\n\r\n                   // deviceIdComplete is ifc0:dev0.00_01\r\n                   v" +
             "ar deviceIdComplete = $$(\'.row-highlighted-for-copy\')[0].id;\r\n                   // d" +
             "eviceId is 0.00_01\r\n                   var deviceId = deviceIdComplete.split(\':\')[1" +
             "].replace(\'dev\', \'\');\r\n                    \r\n                   networkExt.gen" +
             "ericPopup.openPopup(\"../UC/PopupGenericFrameWait.aspx\", 350, 300, true);\r\n\r\n          " +
             "         // _linkButtonContextActionCopyDevice.id\r\n                   __doPostBack(\'");

   __w.Write(ToolBar1.ButtonUniqueIDForPostback(Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar.ToolbarButtonType.ActionCopyDevice));

     __w.Write("\', \'deviceId:\' + deviceId); \r\n               }\r\n\r\n               function onContextAction" +
             "DeleteDevices() {\r\n                   // its a fast operation, no need to wait panel" +
             "\r\n                   // networkExt.genericPopup.openPopup(\"../UC/PopupGenericFrameWa" +
             "it.aspx\", 350, 300, true);\r\n\r\n                   // _linkButtonContextActionDeleteDev" +
             "ices.id\r\n                   __doPostBack(\'");

   __w.Write(ToolBar1.ButtonUniqueIDForPostback(Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar.ToolbarButtonType.ActionDeleteDevices));

     __w.Write("\', \'\');\r\n               }\r\n\r\n               function onContextActionApplyTemplateToDe" +
             "vices()\r\n               {\r\n                   // alert(\'onDeleteTemplate\');\r\n      " +
             "             var index = _selectTemplates.value;\r\n                   if (index < 0) " +
             "{\r\n                       console.log(\'not valid template index\');\r\n                 " +
             "      return;\r\n                   }\r\n\r\n                   networkExt.genericPopup." +
             "openPopup(\"../UC/PopupGenericFrameWait.aspx\", 350, 300, true);\r\n\r\n                  " +
             " var template = startUpData.templates[index];\r\n                   // _linkButtonContex" +
             "tActionApplyTemplateToDevices.id\r\n                   __doPostBack(\'");

   __w.Write(ToolBar1.ButtonUniqueIDForPostback(Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar.ToolbarButtonType.ActionApplyTemplateToSelectedDevices));

   __w.Write("\', \'templateId:\' + template.TemplateIndex);\r\n               }\r\n\r\n               functio" +
              "n onContextActionDeleteTemplate()\r\n               {\r\n                   // a" +
             "lert(\'onDeleteTemplate\');\r\n                   var index = _selectTemplates.value;\r\n" +
             "                   if (index < 0) {\r\n                       console.log(\'not valid t" +
             "emplate index\');\r\n                       return;\r\n                   }\r\n\r\n       " +
             "            networkExt.genericPopup.openPopup(\"../UC/PopupGenericFrameWait.aspx\", 350" +
             ", 300, true);\r\n\r\n                   var template = startUpData.templates[index];\r\n" +
             "                   // _linkButtonContextDeleteTemplate.id\r\n                   _" +
             "_doPostBack(\'");

   __w.Write(ToolBar1.ButtonUniqueIDForPostback(Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar.ToolbarButtonType.ActionDeleteTemplate));

 __w.Write(@"', 'templateId:' + template.TemplateIndex);
               }

               // UI STATE MACHINE CONTROLLER

               function setStateByUserInput() {

                   if (startUpData.acquisitionRunning) {
                       _state = STATE_ACQUISITION_RUNNING; 
                   }
                   else {
                       // get the dropdown state and the textbox state
                       var selectedValue = _selectTemplates.value;

                       if (selectedValue == -1) {
                           _state = STATE_INITIAL;
                       }
                       else {
                           _state = STATE_TEMPLATE_SELECTED;
                       }
                   } 
               }

               function setVisibilityByState() {
                   switch (_state) {
                       case STATE_ACQUISITION_RUNNING:
                           _linkButtonGridExpandAll.setStyle('display', '');
                           _linkButtonGridCollapseAll.setStyle('display', '');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                           _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                           _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                           _linkButtonContextActionCancel.setStyle('display', 'none');
                           _linkButtonEditDevicesDescription.setStyle('display', 'none');
                           _linkButtonDeleteDevices.setStyle('display', 'none');
                           _linkButtonImportExportTemplate.setStyle('display', ''); 

                           _linkButtonInterfaceAdd.setStyle('display', 'none');
                           _linkButtonDeviceAdd.setStyle('display', 'none');
                           _linkButtonApplyNetwork.setStyle('display', 'none');

                           _selectTemplates.set('disabled', 'disabled');
                           setGridCheckVisibilityAndRowSelectionForCopy(false, false);
                           setGridTextEditMode(false);
                           setCopyEditButtonVisibility(false);
                           break;
                       case STATE_INITIAL:
                           _linkButtonGridExpandAll.setStyle('display', '');
                           _linkButtonGridCollapseAll.setStyle('display', '');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                           _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                           _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                           _linkButtonContextActionCancel.setStyle('display', 'none');
                           _linkButtonEditDevicesDescription.setStyle('display', '');
                           _linkButtonDeleteDevices.setStyle('display', '');
                           _linkButtonImportExportTemplate.setStyle('display', ''); 

                           _linkButtonInterfaceAdd.setStyle('display', '');
                           _linkButtonDeviceAdd.setStyle('display', '');
                           _linkButtonApplyNetwork.setStyle('display', '');

                           _selectTemplates.erase('disabled', '');
                           setGridCheckVisibilityAndRowSelectionForCopy(false, false);
                           setGridTextEditMode(false);
                           setCopyEditButtonVisibility(true);
                           break;
                       case STATE_TEMPLATE_SELECTED:
                           _linkButtonGridExpandAll.setStyle('display', 'none');
                           _linkButtonGridCollapseAll.setStyle('display', 'none');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', '');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none'); // button is now invisible, this funcion was moved to popup
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                           _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                           _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                           _linkButtonContextActionCancel.setStyle('display', '');
                           _linkButtonEditDevicesDescription.setStyle('display', 'none');
                           _linkButtonDeleteDevices.setStyle('display', 'none');
                           _linkButtonImportExportTemplate.setStyle('display', 'none'); 

                           _linkButtonInterfaceAdd.setStyle('display', 'none');
                           _linkButtonDeviceAdd.setStyle('display', 'none');
                           _linkButtonApplyNetwork.setStyle('display', 'none');

                           _selectTemplates.erase('disabled', '');
                           setGridCheckVisibilityAndRowSelectionForCopy(true, false);
                           setGridTextEditMode(false);
                           setCopyEditButtonVisibility(false);
                           break;
                       case STATE_EDIT:
                           _linkButtonGridExpandAll.setStyle('display', 'none');
                           _linkButtonGridCollapseAll.setStyle('display', 'none');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', '');
                           _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                           _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                           _linkButtonContextActionCancel.setStyle('display', '');
                           _linkButtonEditDevicesDescription.setStyle('display', 'none');
                           _linkButtonDeleteDevices.setStyle('display', 'none');
                           _linkButtonImportExportTemplate.setStyle('display', 'none'); 

                           _linkButtonInterfaceAdd.setStyle('display', 'none');
                           _linkButtonDeviceAdd.setStyle('display', 'none');
                           _linkButtonApplyNetwork.setStyle('display', 'none');

                           _selectTemplates.set('disabled', 'disabled');
                           setGridCheckVisibilityAndRowSelectionForCopy(false, false);
                           setGridTextEditMode(true);
                           setCopyEditButtonVisibility(false);
                           break;
                       case STATE_DELETE_DEVICES:
                           _linkButtonGridExpandAll.setStyle('display', 'none');
                           _linkButtonGridCollapseAll.setStyle('display', 'none');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                           _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                           _linkButtonContextActionDeleteDevices.setStyle('display', '');
                           _linkButtonContextActionCancel.setStyle('display', '');
                           _linkButtonEditDevicesDescription.setStyle('display', 'none');
                           _linkButtonDeleteDevices.setStyle('display', 'none');
                           _linkButtonImportExportTemplate.setStyle('display', 'none'); 

                           _linkButtonInterfaceAdd.setStyle('display', 'none');
                           _linkButtonDeviceAdd.setStyle('display', 'none');
                           _linkButtonApplyNetwork.setStyle('display', 'none');

                           _selectTemplates.set('disabled', 'disabled');
                           setGridCheckVisibilityAndRowSelectionForCopy(true, false);
                           setGridTextEditMode(false);
                           setCopyEditButtonVisibility(false);
                           break;

                       case STATE_COPYING:
                           _linkButtonGridExpandAll.setStyle('display', 'none');
                           _linkButtonGridCollapseAll.setStyle('display', 'none');
                           _linkButtonGridClearFilter.setStyle('display', 'none');
                           _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                           _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                           _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                           _linkButtonContextActionCopyDevice.setStyle('display', '');
                           _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                           _linkButtonContextActionCancel.setStyle('display', '');
                           _linkButtonEditDevicesDescription.setStyle('display', 'none');
                           _linkButtonDeleteDevices.setStyle('display', 'none');
                           _linkButtonImportExportTemplate.setStyle('display', 'none'); 

                           _linkButtonInterfaceAdd.setStyle('display', 'none');
                           _linkButtonDeviceAdd.setStyle('display', 'none');
                           _linkButtonApplyNetwork.setStyle('display', 'none');

                           _selectTemplates.set('disabled', 'disabled');
                           setGridCheckVisibilityAndRowSelectionForCopy(true, true);
                           setGridTextEditMode(false);
                           setCopyEditButtonVisibility(false);
                           break;
                   }

                   // setAdditionalVisibilitiesWhenGridEmpty

                   if ($$('tr.hdwInterface').length == 0) {
                       _linkButtonGridExpandAll.setStyle('display', 'none');
                       _linkButtonGridCollapseAll.setStyle('display', 'none');
                       _linkButtonGridClearFilter.setStyle('display', 'none');
                       _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                       _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                       _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                       _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                       _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                       _linkButtonContextActionCancel.setStyle('display', 'none');
                       _linkButtonEditDevicesDescription.setStyle('display', 'none');
                       _linkButtonDeleteDevices.setStyle('display', 'none');
                       _linkButtonImportExportTemplate.setStyle('display', 'none');

                       _linkButtonInterfaceAdd.setStyle('display', ''); // VISIBLE !!
                       _linkButtonDeviceAdd.setStyle('display', 'none');
                       _linkButtonApplyNetwork.setStyle('display', 'none');

                       _selectTemplates.set('disabled', 'disabled');
                       setGridCheckVisibilityAndRowSelectionForCopy(false, false);
                       setGridTextEditMode(false);
                       setCopyEditButtonVisibility(true);
                   }
                   else if ($$('tr.hdwDevice').length == 0) {
                       _linkButtonGridExpandAll.setStyle('display', 'none');
                       _linkButtonGridCollapseAll.setStyle('display', 'none');
                       _linkButtonGridClearFilter.setStyle('display', 'none');
                       _linkButtonContextActionApplyTemplateToDevices.setStyle('display', 'none');
                       _linkButtonContextDeleteTemplate.setStyle('display', 'none');
                       _linkButtonContextActionSaveDevicesDescription.setStyle('display', 'none');
                       _linkButtonContextActionCopyDevice.setStyle('display', 'none');
                       _linkButtonContextActionDeleteDevices.setStyle('display', 'none');
                       _linkButtonContextActionCancel.setStyle('display', 'none');
                       _linkButtonEditDevicesDescription.setStyle('display', 'none');
                       _linkButtonDeleteDevices.setStyle('display', 'none');
                       _linkButtonImportExportTemplate.setStyle('display', 'none');

                       _linkButtonInterfaceAdd.setStyle('display', ''); // VISIBLE !!
                       _linkButtonDeviceAdd.setStyle('display', '');    // VISIBLE !!
                       _linkButtonApplyNetwork.setStyle('display', 'none');

                       _selectTemplates.set('disabled', 'disabled');
                       setGridCheckVisibilityAndRowSelectionForCopy(false, false);
                       setGridTextEditMode(false);
                       setCopyEditButtonVisibility(true);
                   }
               }

               // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS

               function setGridCheckVisibilityAndRowSelectionForCopy(checkVisibile, keepRowSelectionForCopy) {

                   var items = $$('.sgnSelector');

                   items.each(function (item) {

                       item.parent.removeClass('row-selected');
                       item.parent.removeClass('row-selected-for-paste');

                       if (!keepRowSelectionForCopy)
                           item.parent.removeClass('row-highlighted-for-copy');
                            

                       if (checkVisibile) {
                           item.setStyle('visibility', 'visible');
                           item.removeAttribute('disabled');
                           item.checked = false;
                       }
                       else {
                           item.setStyle('visibility', 'collapse');
                       }
                   });
               }

               function setGridTextEditMode(enable) {

                   var grid = $$('.sgnInterfacesTable')[0];

                   if (grid) {
                       var elements = grid.getElements('input[type=text]');
                       if (enable) {
                           elements.each(function (item) {
                               item.removeAttribute('disabled');
                           });
                       }
                       else {
                           elements.each(function (item) {
                               item.set('disabled', 'disabled');
                               item.setStyle('color', 'black'); // disabled makes text gray, we want black
                               item.set('value', item.get('data-original'));
                           });
                       }
                   } // if grid
               }

               function setCopyEditButtonVisibility(enable)
               {
                   //copy-edit-button in device row
                   var newValue = (enable) ? '' : 'collapse';
                   $$('.sgnDevicesTable input.copy-edit-button').setStyle('visibility', newValue);

                   // buttons in interface row
                   $$('tr.hdwInterface input.copy-edit-button').setStyle('visibility', newValue);
               }

                

           })(); // networkExt.gridExt END

            //]]>
    </script>

    ");

   parameterContainer.Controls[1].RenderControl(__w);

    __w.Write("\r\n\r\n    ");

   parameterContainer.Controls[2].RenderControl(__w);

    __w.Write("\r\n\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_subtabmenunetworks_ascx __BuildControlSubtabMenuNetworks1() {
            ASP.uc_subtabmenunetworks_ascx ctrl;

            ctrl = new ASP.uc_subtabmenunetworks_ascx();

            this.SubtabMenuNetworks1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "SubtabMenuNetworks1";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            System.Web.UI.Control ctrl;

            ctrl = this.__BuildControlSubtabMenuNetworks1();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl1);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_pagetitle_ascx __BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx ctrl;

            ctrl = new ASP.uc_pagetitle_ascx();

            this.PageTitle1 = ctrl;

            ctrl.InitializeAsUserControl(Page);

            ctrl.ID = "PageTitle1";

            return ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            System.Web.UI.LiteralControl __tmplLiteralControl = new System.Web.UI.LiteralControl("\r\n    ");
            __parser.AddParsedSubObject(__tmplLiteralControl);

            System.Web.UI.Control ctrl;

            ctrl = this.__BuildControlPageTitle1();

            __parser.AddParsedSubObject(ctrl);

            System.Web.UI.LiteralControl __tmplLiteralControl1 = new System.Web.UI.LiteralControl("\r\n");
            __parser.AddParsedSubObject(__tmplLiteralControl1);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(ASP.settings_networks_offline_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            __ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            __ctrl.EnableViewState = true;
            __ctrl.EnableEventValidation = false;
            __ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            this.InitializeCulture();
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlScript1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlCss1)));
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControltopForm)));
            this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_networks_offline_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 915447946;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
