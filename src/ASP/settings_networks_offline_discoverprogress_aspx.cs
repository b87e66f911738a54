/*
 * Builds the control tree for the offline discovery progress settings page on top of its base page
 * class. The constructor records the page's virtual path, and the first instance also wraps the
 * list of master and user-control files the page depends on into a static field.
 * FrameworkInitialize then calls __BuildControlTree, which sets the master page and static client
 * IDs and registers five content templates. Their builder methods create the wait label, cancel
 * link, startup-data literal, two message controls, report literal and page title, and store each
 * in a base-class field. The content area also emits a client script that sets toolbar visibility
 * on DOM ready and can send the window to another address.
 */
namespace ASP {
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
    
    
    public class settings_networks_offline_discoverprogress_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Offline_DiscoverProgress, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type; once it is true, later
        /// constructors skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped result of GetWrappedFileDependencies, built once and handed to
        /// AddWrappedFileDependencies by each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_offline_discoverprogress_aspx() {
            string[] dependencies;
            // Set on every instance before anything else, so the page knows its own app-relative
            // path even when the dependency block below is skipped.
            this.AppRelativeVirtualPath = "~/Settings/Networks_Offline_DiscoverProgress.aspx";
            if ((settings_networks_offline_discoverprogress_aspx.@__initialized == false)) {
                // Fifteen entries: thirteen user controls, the master page and this page's own
                // file; the array size must match the highest index assigned below plus one, or an
                // assignment throws IndexOutOfRangeException.
                dependencies = new string[15];
                dependencies[0] = "~/UC/GenericTextArea.ascx";
                dependencies[1] = "~/UC/GenericText.ascx";
                dependencies[2] = "~/UC/GeneralMessage.ascx";
                dependencies[3] = "~/UC/NetworkGridControl.ascx";
                dependencies[4] = "~/UC/GenericContainer.ascx";
                dependencies[5] = "~/UC/GenericSelect.ascx";
                dependencies[6] = "~/UC/MngLevSub.ascx";
                dependencies[7] = "~/UC/GenericCheckBox.ascx";
                dependencies[8] = "~/UC/GenericGrid.ascx";
                dependencies[9] = "~/WorkingArea.master";
                dependencies[10] = "~/UC/PageTitle.ascx";
                dependencies[11] = "~/UC/WebApiStats.ascx";
                dependencies[12] = "~/Settings/Networks_Offline_DiscoverProgress.aspx";
                dependencies[13] = "~/UC/GenericTextBox.ascx";
                dependencies[14] = "~/UC/NetworkFilter.ascx";
                // Wrapping happens only here, on the first construction, and the result is reused
                // by all later instances through the static field.
                settings_networks_offline_discoverprogress_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the field is filled, so any instance that sees true also finds
                // the dependency list ready.
                settings_networks_offline_discoverprogress_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile; if a different profile type is
        /// configured, the cast throws InvalidCastException on first access.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so it fails with
        /// InvalidCastException if the application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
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
            // Besides the toolbar table, this literal emits the pnlWrapperGenericPopup div and a
            // style block that zeroes the working area's margin and hides its .wkaUpdatedArea
            // part; the table id PanelWaitMessage is the one the script looks up.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n    <style type=\"text/css\">\r\n        \r\n        #workingArea {\r\n            margin : 0;\r\n            overflow: hidden;\r\n        }\r\n\r\n         #workingArea .wkaUpdatedArea {\r\n            display:none;\r\n        } \r\n\r\n    </style>\r\n\r\n    <!-- TOOLBAR -->\r\n    <table>\r\n        <tr>\r\n            <td class=\"goprev\"></td>\r\n            <td class=\"dosome\">\r\n               <table id=\"PanelWaitMessage\">\r\n                   <tr>\r\n                        <td><img src=\"../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                        <td style=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">"));
            // The label sits between the opening and closing h4 tags, so its text becomes the wait
            // heading inside PanelWaitMessage.
            @__ctrl1 = this.@__BuildControlLabelWaitMessage();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h4></td>\r\n                   </tr>\r\n               </table> "));
            // Placed after the wait table but still inside the td.dosome cell, which is where the
            // script's selector expects the cancel link.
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
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessage2() {
            uc_generalmessage_ascx @__ctrl;
            @__ctrl = new uc_generalmessage_ascx();
            this.GeneralMessage2 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage2";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralReport() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.literalReport = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalReport";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.Literal @__ctrl1;
            uc_generalmessage_ascx @__ctrl2;
            uc_generalmessage_ascx @__ctrl3;
            System.Web.UI.WebControls.Literal @__ctrl4;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n  \r\n     "));
            // Output ahead of the script block; the script's domready handler reads
            // startUpData.popupToRedirectAfterLoad, which the script itself does not declare.
            @__ctrl1 = this.@__BuildControlLiteralJsStartupData();
            @__parser.AddParsedSubObject(@__ctrl1);
            // On DOM ready, initialize finds the wait panel and cancel link by selector, adds
            // onCancel as a click handler and sets onclick to return false, which stops the link
            // from following its href. It then sets visibility twice, first in STATE_INITIAL and
            // then in STATE_SCAN_IN_PROGRESS; both cases hide the panel and the link. After
            // initialize returns, a truthy popupToRedirectAfterLoad replaces the window's
            // location.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(
                "\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n" +
                "            window.addEvent('domready', function () {\r\n" +
                "                networkExt.gridExtEditDevice.initialize();\r\n\r\n" +
                "                if (startUpData.popupToRedirectAfterLoad) { \r\n" +
                "                    window.location = startUpData.popupToRedirectAfterLoad;\r\n" +
                "                } \r\n" +
                "            });\r\n\r\n" +
                "            var networkExt = networkExt || {};\r\n\r\n" +
                "            networkExt.gridExtEditDevice = (function () {  // networkExt.gridExtEditDevice BEGIN\r\n\r\n" +
                "                var _panelWaitMessage = null; \r\n" +
                "               \r\n" +
                "                // initial state: whe are in first page and section to proceed to second page are incomplete\r\n" +
                "                var STATE_INITIAL = \"initial\";\r\n\r\n" +
                "                var STATE_SCAN_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n" +
                "                // when operation due to user in put is in progress\r\n" +
                "                var STATE_OPERATION_IN_PROGRESS = \"operation_in_progress\";\r\n\r\n" +
                "                var _state = STATE_INITIAL; // initial state\r\n\r\n" +
                "                return {\r\n" +
                "                    initialize: initialize,\r\n" +
                "                }\r\n\r\n" +
                "                function initialize() {\r\n\r\n" +
                "                    _panelWaitMessage = document.getElement('td.dosome table#PanelWaitMessage');\r\n" +
                "                    _linkButtonCancel = document.getElement('td.dosome a.watGenericUndo');\r\n" +
                "                      \r\n" +
                "                    wireToolbarEvent(); \r\n" +
                "                    \r\n" +
                "                    setStateByUserInput();\r\n" +
                "                    setVisibilityByState();\r\n\r\n" +
                "                    // if all is ok (we need js values passed from code behind) set start scan display\r\n" +
                "                     \r\n" +
                "                    _state = STATE_SCAN_IN_PROGRESS;\r\n" +
                "                    setStateByUserInput();\r\n" +
                "                    setVisibilityByState();\r\n" +
                "                }\r\n\r\n" +
                "                // EVENT WIRING \r\n\r\n" +
                "                function wireToolbarEvent()\r\n" +
                "                {  \r\n" +
                "                    if (_linkButtonCancel) {\r\n" +
                "                        _linkButtonCancel.addEvent('click', onCancel);\r\n" +
                "                        _linkButtonCancel.onclick = function () { return false; };\r\n" +
                "                    } \r\n" +
                "                     \r\n" +
                "                }\r\n" +
                "                  \r\n" +
                "                // FUNCTION THAT RESPONDS TO WIRED EVENTS\r\n\r\n" +
                "                function onClosePopup(item) {\r\n" +
                "                    // the same command (explained) is injected via server side in generic popup control\r\n" +
                "                    // this approach is the best because we skip one postback but we reload interely the parent page\r\n" +
                "                    // so the parent page is anyway refreshed!!!\r\n" +
                "                    window.parent.location = window.parent.location;\r\n" +
                "                }\r\n\r\n" +
                "                function onCancel()\r\n" +
                "                {  \r\n" +
                "                    setStateByUserInput();\r\n" +
                "                    setVisibilityByState();\r\n" +
                "                }\r\n" +
                "                  \r\n\r\n" +
                "                // UI STATE MACHINE CONTROLLER\r\n\r\n" +
                "                function setStateByUserInput() {\r\n\r\n" +
                "                    \r\n" +
                "                }\r\n\r\n" +
                "                function setVisibilityByState()\r\n" +
                "                {\r\n" +
                "                    switch (_state)\r\n" +
                "                    {\r\n" +
                "                        case STATE_INITIAL:\r\n" +
                "                            _panelWaitMessage.setStyle('display', 'none');\r\n" +
                "                            _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                            break;\r\n\r\n" +
                "                        case STATE_SCAN_IN_PROGRESS:\r\n" +
                "                            _panelWaitMessage.setStyle('display', 'none');\r\n" +
                "                            _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                            break;\r\n\r\n" +
                "                        case STATE_OPERATION_IN_PROGRESS:\r\n" +
                "                            _panelWaitMessage.setStyle('display', '');\r\n" +
                "                            _linkButtonCancel.setStyle('display', 'none');\r\n" +
                "                            break;   \r\n" +
                "                         \r\n" +
                "                    }\r\n" +
                "                }\r\n\r\n" +
                "                // UI WIDGET VISIBILITY OR ATTRIBUTES MODIFIERS\r\n" +
                "                \r\n" +
                "                // nop;\r\n\r\n" +
                "            })(); // networkExt.gridExt END\r\n\r\n" +
                "       //]]>\r\n" +
                "    </script>\r\n" +
                "     \r\n    "));
            // The first message control follows the script, ahead of the second.
            @__ctrl2 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The second message control is separated from the first only by whitespace, so both
            // render one after the other.
            @__ctrl3 = this.@__BuildControlGeneralMessage2();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Opens the discoveryReport div; the closing tag follows the report literal, so the
            // report text always renders inside it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div class=\"discoveryReport\">\r\n    "));
            @__ctrl4 = this.@__BuildControlliteralReport();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n"));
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
        private void @__BuildControlTree(settings_networks_offline_discoverprogress_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Runs before any template is registered, so culture settings are in effect before the
            // content controls are built.
            this.InitializeCulture();
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScript1));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            // These literals are only the line breaks between the Content blocks.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(settings_networks_offline_discoverprogress_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -967581526;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
