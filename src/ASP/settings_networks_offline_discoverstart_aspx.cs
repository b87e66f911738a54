/*
 * Builds the control tree for the offline discovery start page on top of its base page class, in
 * the same way as the progress page but with a smaller content area. The constructor records the
 * page's virtual path and, for the first instance only, wraps the dependency file list into a
 * static field that FrameworkInitialize adds to every instance. __BuildControlTree sets the master
 * page and registers five content templates that create the wait label, cancel link, startup-data
 * literal, one information message and the page title. The content script drives a two-step client
 * flow. If startUpData.popupToRedirectAfterLoad is falsy it posts the page back; if it is truthy
 * it navigates the window there.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Instrumentation;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Compilation;
    using Dalvato.Go.Presentation.Web.Settings;
    using Dalvato.Go.Presentation.Web.UC;
    
    
    public class settings_networks_offline_discoverstart_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Offline_DiscoverStart, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page type; once it is true, later constructors skip
        /// rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The wrapped dependency list, built once and passed to AddWrappedFileDependencies by each
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_offline_discoverstart_aspx() {
            string[] dependencies;
            // Set on every construction, so the path is known even when the dependency block is
            // skipped.
            this.AppRelativeVirtualPath = "~/Settings/Networks_Offline_DiscoverStart.aspx";
            if ((settings_networks_offline_discoverstart_aspx.@__initialized == false)) {
                // Fifteen entries: thirteen user controls, the master page and this page's own
                // file; the array length must match the assignments below.
                dependencies = new string[15];
                dependencies[0] = "~/UC/GenericText.ascx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/NetworkGridControl.ascx";
                dependencies[3] = "~/UC/GenericContainer.ascx";
                dependencies[4] = "~/UC/GenericSelect.ascx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/UC/GenericCheckBox.ascx";
                dependencies[7] = "~/UC/GenericGrid.ascx";
                dependencies[8] = "~/WorkingArea.master";
                dependencies[9] = "~/Settings/Networks_Offline_DiscoverStart.aspx";
                dependencies[10] = "~/UC/PageTitle.ascx";
                dependencies[11] = "~/UC/WebApiStats.ascx";
                dependencies[12] = "~/UC/GenericTextArea.ascx";
                dependencies[13] = "~/UC/GenericTextBox.ascx";
                dependencies[14] = "~/UC/NetworkFilter.ascx";
                // Wraps the list only on the first construction and keeps it in the static field
                // for later instances.
                settings_networks_offline_discoverstart_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Flipped only after the field is assigned, so later instances find the list
                // ready.
                settings_networks_offline_discoverstart_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            // Throws InvalidCastException on access if the configured profile is not a
            // DefaultProfile.
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            // Casts the application object to global_asax and fails with InvalidCastException if
            // it is another type.
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabelWaitMessage() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.LabelWaitMessage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LabelWaitMessage";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlLinkButtonCancel() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            this.LinkButtonCancel = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButtonCancel";
            @__ctrl.CssClass = "watGenericUndo";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Label @__ctrl1;
            System.Web.UI.WebControls.LinkButton @__ctrl2;
            // Apart from the toolbar, this literal emits the pnlWrapperGenericPopup div and styles
            // that remove the working area's margin and hide its .wkaUpdatedArea block.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n    <style type=\"text/css\">\r\n        \r\n        #workingArea {\r\n            margin : 0;\r\n            overflow: hidden;\r\n        }\r\n\r\n         #workingArea .wkaUpdatedArea {\r\n            display:none;\r\n        } \r\n        \r\n    </style>\r\n\r\n    <!-- TOOLBAR -->\r\n    <table>\r\n        <tr>\r\n            <td class=\"goprev\"></td>\r\n            <td class=\"dosome\">\r\n               <table id=\"PanelWaitMessage\">\r\n                   <tr>\r\n                        <td><img src=\"../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                        <td style=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">"));
            // The label's text becomes the heading inside the PanelWaitMessage table that the
            // script shows or hides.
            @__ctrl1 = this.@__BuildControlLabelWaitMessage();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h4></td>\r\n                   </tr>\r\n               </table> "));
            // Must stay inside the td.dosome cell for the script's selector to find it.
            @__ctrl2 = this.@__BuildControlLinkButtonCancel();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n            </td>\r\n            <td class=\"gonext\"></td>\r\n        </tr>\r\n    </table>\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlLiteralJsStartupData() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.LiteralJsStartupData = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "LiteralJsStartupData";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            @__ctrl = new uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            @__ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Information;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Literal @__ctrl1;
            uc_generalmessage_ascx @__ctrl2;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n     "));
            // Rendered ahead of the script, whose domready handler reads
            // startUpData.popupToRedirectAfterLoad without declaring startUpData itself.
            @__ctrl1 = this.@__BuildControlLiteralJsStartupData();
            @__parser.AddParsedSubObject(@__ctrl1);
            // On DOM ready, initialize finds the wait panel and cancel link by selector and wires
            // onCancel to the link. It then applies STATE_INITIAL and STATE_SCAN_IN_PROGRESS, both
            // of which hide the panel and the link. If popupToRedirectAfterLoad is falsy,
            // __doPostBack('', '') submits the form with an empty event target and argument. Each
            // load where it stays falsy posts back again, so the server must set it on the
            // postback response for the window to move on.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(
                "\r\n    \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n" +
                "        window.addEvent('domready', function () {\r\n\r\n" +
                "            networkExt.gridExtEditDevice.initialize();\r\n             \r\n" +
                "            if (startUpData.popupToRedirectAfterLoad) {\r\n" +
                "                // second step: after the 'generic postback' the scan is started and we need to client-redirect\r\n" +
                "                window.location = startUpData.popupToRedirectAfterLoad;\r\n" +
                "            }\r\n" +
                "            else {\r\n" +
                "                // first step: the page is loaded (something is shown to the user)\r\n" +
                "                // so we trigger a 'generic postback' to start scan\r\n" +
                "                __doPostBack('', '');\r\n" +
                "            }\r\n\r\n" +
                "        });\r\n\r\n" +
                "        var networkExt = networkExt || {};\r\n\r\n" +
                "        networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN\r\n\r\n" +
                "            var _panelWaitMessage = null;\r\n\r\n" +
                "            // initial state: whe are in first page and section to proceed to second page are incomplete\r\n" +
                "            var STATE_INITIAL = \"initial\";\r\n\r\n" +
                "            var STATE_SCAN_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n" +
                "            // when operation due to user in put is in progress\r\n" +
                "            var STATE_OPERATION_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n" +
                "            var _state = STATE_INITIAL; // initial state\r\n\r\n" +
                "            return {\r\n" +
                "                initialize: initialize,\r\n" +
                "            }\r\n\r\n" +
                "            function initialize() {\r\n\r\n" +
                "                _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');\r\n" +
                "                _linkButtonCancel = document.getElement('td.dosome a.watGenericUndo');\r\n\r\n" +
                "                wireToolbarEvent();\r\n\r\n" +
                "                setStateByUserInput();\r\n" +
                "                setVisibilityByState();\r\n\r\n" +
                "                // if all is ok (we need js values passed from code behind) set start scan display\r\n\r\n" +
                "                _state = STATE_SCAN_IN_PROGRESS;\r\n" +
                "                setStateByUserInput();\r\n" +
                "                setVisibilityByState();\r\n" +
                "            }\r\n\r\n" +
                "            // EVENT WIRING \r\n\r\n" +
                "            function wireToolbarEvent() {\r\n" +
                "                if (_linkButtonCancel) {\r\n" +
                "                    _linkButtonCancel.addEvent('click', onCancel);\r\n" +
                "                    _linkButtonCancel.onclick = function () { return false; };\r\n" +
                "                }\r\n\r\n" +
                "            }\r\n\r\n" +
                "            // FUNCTION THAT RESPONDS TO WIRED EVENTS\r\n\r\n" +
                "            function onClosePopup(item) {\r\n" +
                "                // the same command (explained) is injected via server side in generic popup control\r\n" +
                "                // this approach is the best because we skip one postback but we reload interely the parent page\r\n" +
                "                // so the parent page is anyway refreshed!!!\r\n" +
                "                window.parent.location = window.parent.location;\r\n" +
                "            }\r\n\r\n" +
                "            function onCancel() {\r\n" +
                "                setStateByUserInput();\r\n" +
                "                setVisibilityByState();\r\n" +
                "            }\r\n\r\n\r\n" +
                "            // UI STATE MACHINE CONTROLLER\r\n\r\n" +
                "            function setStateByUserInput() {\r\n\r\n\r\n" +
                "            }\r\n\r\n" +
                "            function setVisibilityByState() {\r\n" +
                "                switch (_state) {\r\n" +
                "                    case STATE_INITIAL:\r\n" +
                "                        _panelWaitMessage.setStyle('display', 'none');\r\n" +
                "                        _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                        break;\r\n\r\n" +
                "                    case STATE_SCAN_IN_PROGRESS:\r\n" +
                "                        _panelWaitMessage.setStyle('display', 'none');\r\n" +
                "                        _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                        break;\r\n\r\n" +
                "                    case STATE_OPERATION_IN_PROGRESS:\r\n" +
                "                        _panelWaitMessage.setStyle('display', '');\r\n" +
                "                        _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                        break;\r\n\r\n" +
                "                }\r\n" +
                "            }\r\n\r\n" +
                "            // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS\r\n\r\n" +
                "            // nop;\r\n\r\n" +
                "        })(); // networkExt.gridExt END\r\n\r\n" +
                "       //]]>\r\n" +
                "    </script> \r\n    "));
            // The information message is the last control in the content area, after the script.
            @__ctrl2 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            @__ctrl = new uc_pagetitle_ascx();
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            uc_pagetitle_ascx @__ctrl1;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(settings_networks_offline_discoverstart_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Runs before the templates are registered, so culture is set before any content
            // control is built.
            this.InitializeCulture();
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScript1));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            // Whitespace between the Content blocks only.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(settings_networks_offline_discoverstart_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -951969970;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
