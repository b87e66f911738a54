/*
 * Serves the computer upgrade algorithms screen. It places its controls into the named content
 * areas of the WorkingArea master page, registers the files the page depends on, and writes the
 * main markup together with client script that sends two file-upload buttons through a disclaimer
 * popup. FrameworkInitialize starts the setup by calling __BuildControlTree, which registers one
 * template builder per content area. Each builder method creates its controls through helper
 * methods that also store them in the fields of the ComputerUpgrade_Algorithms base class. The
 * static dependency list is filled by the first instance constructed and reused by every later
 * one. __RenderContent3 reaches its child controls by position, so it relies on the exact order in
 * which __BuildControlContent3 adds them.
 */
namespace ASP {
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Web.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mobile;
    using System.Web.Management;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.Adapters;
    using System.Web.UI.WebControls.Adapters;
    using System.Web.Util;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using Dalvato.Go.Backend;
    using System.Security.Permissions;
    using System.Web.DynamicData.ModelProviders;
    using System.Web.Routing;
    using ControlLibrary;
    using WebFx.Dalvato.Go;
    using WebFx.Dalvato.Go.Meb;
    using Televis.Dalvato.GO;
    using System.Security.Principal;
    using System.Web.Security.AntiXss;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Dalvato.Go.Presentation.Web.Computer;
    using Dalvato.Go.Presentation.Web;
    using Dalvato.Go.Backend.Shared;
    using Dalvato.Go.Frontend.Web.Shared;
    using Dalvato.Go.Presentation.Web.Computer;
    using Dalvato.Go.Frontend.Web;
    
    
    /// <summary>
    /// Page handler that extends the ComputerUpgrade_Algorithms code-behind class. By implementing
    /// IRequiresSessionState, it asks ASP.NET for read-write session state on every request it
    /// handles.
    /// </summary>
    public class computer_computerupgrade_algorithms_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Algorithms, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances of the page. It becomes true once the constructor has filled
        /// __fileDependencies, and it stays true for the life of the application domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the dependency list in the wrapped form returned by GetWrappedFileDependencies.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every request without
        /// unwrapping it.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public computer_computerupgrade_algorithms_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first, because each page object needs its own
            // virtual path.
            this.AppRelativeVirtualPath = "~/Computer/ComputerUpgrade_Algorithms.aspx";
            // Only the first instance builds the list. Later instances skip this block and reuse
            // the static field.
            if ((computer_computerupgrade_algorithms_aspx.@__initialized == false)) {
                // The array has exactly 14 slots. Adding a user control or master page to the
                // markup needs a new entry here and a larger size, or the extra assignment throws
                // IndexOutOfRangeException.
                dependencies = new string[14];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupGenericFrame.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/ParameterMapFileSlot.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/PopupStartStop.ascx";
                dependencies[6] = "~/UC/SubtabMenuComputerUpgrade.ascx";
                dependencies[7] = "~/WorkingArea.master";
                dependencies[8] = "~/UC/Upload/UploadFileControl.ascx";
                dependencies[9] = "~/UC/PageTitle.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                // The page's own markup file is listed alongside its user controls and master
                // page, so a change to any of them counts as a change to a dependency.
                dependencies[11] = "~/Computer/ComputerUpgrade_Algorithms.aspx";
                dependencies[12] = "~/UC/SubtabItem.ascx";
                dependencies[13] = "~/UC/MenuGeneral.ascx";
                computer_computerupgrade_algorithms_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the field is assigned. If GetWrappedFileDependencies
                // throws, the flag stays false and the next instance tries again.
                computer_computerupgrade_algorithms_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile. If the profile object is of any other type,
        /// the cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the application object. The cast fails with InvalidCastException
        /// if the running application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScriptArea1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    " +
                        "<script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/dropzone/dropz" +
                        "one.min.js\"></script>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_toolbar_ascx @__BuildControlToolBar1() {
            uc_toolbar_ascx @__ctrl;
            // When an application-wide WebObjectActivator is registered, the control is requested
            // from it so it can be supplied by dependency injection; otherwise it is created
            // directly. Every control builder in this class follows the same pattern.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            } else {
                @__ctrl = new uc_toolbar_ascx();
            }
            // The instance is stored in the ToolBar1 field before initialization, so code-behind
            // members can reach the same object that ends up in the tree.
            this.ToolBar1 = @__ctrl;
            // Binds the user control to this page so it can load its own markup and take part in
            // the page life cycle.
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "ToolBar1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace literals around the toolbar keep the rendered markup spaced as in the
            // page source. They do not change the behavior.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            // A plain Literal is a web control, not a user control, so it is tied to this page
            // through TemplateControl rather than InitializeAsUserControl.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The modalPopupCSSLink literal is added before the two dropzone stylesheet links, so
            // whatever it holds is emitted ahead of them in the CssArea.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" type=\"t" +
                        "ext/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/dr" +
                        "opzone.min.css\" type=\"text/css\" media=\"screen\" />\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_popupstartstop_ascx @__BuildControlpopupStartStop() {
            uc_popupstartstop_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_popupstartstop_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_popupstartstop_ascx))));
            } else {
                @__ctrl = new uc_popupstartstop_ascx();
            }
            this.popupStartStop = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "popupStartStop";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_popupgenericframe_ascx @__BuildControlpopupGenericFrame() {
            uc_popupgenericframe_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_popupgenericframe_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_popupgenericframe_ascx))));
            } else {
                @__ctrl = new uc_popupgenericframe_ascx();
            }
            this.popupGenericFrame = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "popupGenericFrame";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
            // Fills the TopForm area with the start/stop popup first and the generic frame popup
            // second, with whitespace literals between them.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_popupstartstop_ascx @__ctrl1 = this.@__BuildControlpopupStartStop();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_popupgenericframe_ascx @__ctrl2 = this.@__BuildControlpopupGenericFrame();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControljavaScriptPlaceHolder() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            } else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessageRestartNeeded() {
            uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            } else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessageRestartNeeded = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "GeneralMessageRestartNeeded";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitLoadingInProgress() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litLoadingInProgress = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLoadingInProgress";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitCancelUpgrade() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litCancelUpgrade = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litCancelUpgrade";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_upload_uploadfilecontrol_ascx @__BuildControluploadAlgorithmDrivers() {
            uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_upload_uploadfilecontrol_ascx))));
            } else {
                @__ctrl = new uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadAlgorithmDrivers = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "uploadAlgorithmDrivers";
            // The script in __RenderContent3 attaches click handlers to elements whose ids are
            // BtnUpdateClientID followed by "NoPostbackTwinButtonUpdate". Both upload controls
            // need this setting for those handlers to find their buttons.
            @__ctrl.ShowNoPostbackTwinButtonUpdate = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_upload_uploadfilecontrol_ascx @__BuildControlupgradeAlgorithmDrivers() {
            uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_upload_uploadfilecontrol_ascx))));
            } else {
                @__ctrl = new uc_upload_uploadfilecontrol_ascx();
            }
            this.upgradeAlgorithmDrivers = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "upgradeAlgorithmDrivers";
            // The upgrade control gets the same twin-button setting, because the script wires a
            // second handler to its twin.
            @__ctrl.ShowNoPostbackTwinButtonUpdate = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitAlgorithmDrivers() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litAlgorithmDrivers = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litAlgorithmDrivers";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // No whitespace literals are added in this area, so the order of these calls fixes the
            // child indexes that __RenderContent3 uses: 0 script placeholder, 1 and 2 messages, 3
            // loading text, 4 box title, 5 cancel text, 6 and 7 upload controls, 8 driver list.
            // Reordering or inserting a control here shifts every index after it.
            System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControljavaScriptPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl1);
            uc_generalmessage_ascx @__ctrl2 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl2);
            uc_generalmessage_ascx @__ctrl3 = this.@__BuildControlGeneralMessageRestartNeeded();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Literal @__ctrl4 = this.@__BuildControllitLoadingInProgress();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.Literal @__ctrl5 = this.@__BuildControlliteralBoxTitle();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.WebControls.Literal @__ctrl6 = this.@__BuildControllitCancelUpgrade();
            @__parser.AddParsedSubObject(@__ctrl6);
            uc_upload_uploadfilecontrol_ascx @__ctrl7 = this.@__BuildControluploadAlgorithmDrivers();
            @__parser.AddParsedSubObject(@__ctrl7);
            uc_upload_uploadfilecontrol_ascx @__ctrl8 = this.@__BuildControlupgradeAlgorithmDrivers();
            @__parser.AddParsedSubObject(@__ctrl8);
            System.Web.UI.WebControls.Literal @__ctrl9 = this.@__BuildControllitAlgorithmDrivers();
            @__parser.AddParsedSubObject(@__ctrl9);
            // The container will render through __RenderContent3 instead of rendering its children
            // one after another. Children are drawn only where that method places them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent3));
        }
        
        /// <summary>
        /// Writes the ContentArea markup. It mixes fixed HTML and script with the children of
        /// parameterContainer, rendering each child by its index. Client IDs and file names from
        /// the two upload controls are written directly into the script, so their values are fixed
        /// at render time.
        /// </summary>
        private void @__RenderContent3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n     \r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDA" +
                    "TA[\"\r\n\r\n        var uploadButtonId = \"");
            // The button's client ID is read from the upload control during rendering, so it
            // matches the id that control gives its update button.
            @__w.Write(this.uploadAlgorithmDrivers.BtnUpdateClientID);
            @__w.Write("\"; // uploadAlgorithmDrivers$btnUpdate\";\r\n        var upgradeButtonId = \"");
            @__w.Write(this.upgradeAlgorithmDrivers.BtnUpdateClientID);
            // Each twin id is the real button id with a fixed suffix. On domready, rows whose
            // spanLinkClass span is empty are hidden. A click on either twin records the matching
            // real button in buttonToClickOnPopupClosed and then opens the disclaimer popup.
            @__w.Write("\"; // \"upgradeAlgorithmDrivers$btnUpdate\";\r\n        var uploadButtonTwinId = up" +
                    "loadButtonId + \"NoPostbackTwinButtonUpdate\";\r\n        var upgradeButtonTwinId =" +
                    " upgradeButtonId + \"NoPostbackTwinButtonUpdate\";\r\n         \r\n        var buttonT" +
                    "oClickOnPopupClosed = null;\r\n\r\n        window.addEvent(\'domready\', function () {" +
                    "\r\n     \r\n            // networkExt.gridExt.initialize();     \r\n             \r\n  " +
                    "          document.getElements(\'span.spanLinkClass\').each(function(spn) {\r\n        " +
                    "        if (spn.innerHTML.length < 1) {\r\n                    var myTr = spn.getParent" +
                    "().getParent(\'tr\');\r\n                    myTr.setStyle(\'display\', \'none\');\r\n                }\r\n            });\r\n     " +
                    "        \r\n            $(uploadButtonTwinId).addEvent(\'click\', function (e) {\r\n       " +
                    "         buttonToClickOnPopupClosed = $(uploadButtonId);\r\n                openPopupD" +
                    "isclaimer();\r\n            });\r\n\r\n            $(upgradeButtonTwinId).addEvent(\'click" +
                    "\', function (e) {\r\n                buttonToClickOnPopupClosed = $(upgradeButtonId)" +
                    ";\r\n                openPopupDisclaimer();\r\n            });\r\n\r\n        });\r\n\r\n    " +
                    "    function openPopupDisclaimer() {\r\n            var fileName = \'\';\r\n            /" +
                    "/var value1 = $(\'uploadAlgorithmDrivers$fileUploadContent\').value.replace(\'C:\\\\fak" +
                    "epath\\\\\', \'\');\r\n            var value1 = \'");
            // The file name is written into the script as a literal when the page is rendered. It
            // reflects the value the server holds at that moment, not what the user picks in the
            // browser afterwards.
            @__w.Write(this.uploadAlgorithmDrivers.UploadingFileNameForClientScripts);
            @__w.Write("\';\r\n            if (value1 !== \'\') {\r\n                fileName = value1;\r\n     " +
                    "       } else {\r\n                // var value2 = $(\'upgradeAlgorithmDrivers$fileU" +
                    "ploadContent\').value.replace(\'C:\\\\fakepath\\\\\', \'\');\r\n                var value2 " +
                    "= \'");
            @__w.Write(this.upgradeAlgorithmDrivers.UploadingFileNameForClientScripts);
            // The upload control's name is preferred. The upgrade control's name is used only if
            // the upload name is empty. For example, an empty upload name and an upgrade name of
            // "a b.zip" open the disclaimer with fileName=a%20b.zip in a 700 by 550 popup. If both
            // names are empty, no popup opens. afterPopupClosedCallback clicks the recorded
            // button, and does nothing while neither twin has been clicked.
            @__w.Write("\';\r\n                if (value2 !== \'\') {\r\n                    fileName = value2" +
                    ";\r\n                }\r\n            }\r\n\r\n            if (fileName !== \'\') {\r\n        " +
                    "        networkExt.genericPopup.openPopup(\r\n                    \"ComputerUpgrade_Al" +
                    "gorithms_PopupDisclaimer.aspx?fileName=\" + encodeURI(fileName),\r\n                " +
                    "    700,\r\n                    550,\r\n                    true,\r\n                    fa" +
                    "lse);\r\n            }\r\n        }\r\n\r\n        function afterPopupClosedCallback() {" +
                    "\r\n            if (buttonToClickOnPopupClosed)\r\n                buttonToClickOnPopup" +
                    "Closed.click();\r\n        }\r\n\r\n        //]]>\r\n    </script>\r\n\r\n    ");
            // Index 0 is javaScriptPlaceHolder. It is rendered right after the inline script.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    ");
            // Indexes 1 and 2 are the two general message controls, in the order they were added.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n    ");
            parameterContainer.Controls[2].RenderControl(@__w);
            // The fileLoader block starts hidden with display none. The page's script has to
            // reveal it.
            @__w.Write("\r\n\r\n    <!-- ### WAIT-UPLOADING ### -->\r\n    <div id=\"fileLoader\" class=\"genera" +
                    "lmessage updateprogress\" style=\"display: none;\">\r\n        <p>\r\n            <img src" +
                    "=\"/media/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n            ");
            // Index 3, the loading-in-progress text, is rendered inside the hidden loader next to
            // the progress image.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n        </p>\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=\"wkaData" +
                    "Entry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n         " +
                    "           <blockquote class=\"detail\">\r\n                        <h5>\r\n            " +
                    "                ");
            // Index 4, the box title literal, is rendered as the heading of the detail block.
            parameterContainer.Controls[4].RenderControl(@__w);
            // The row holding the cancel link is emitted with display none. The link points back
            // to this page with Cancel=1 in the query string.
            @__w.Write("\r\n                        </h5>\r\n                        <table>\r\n             " +
                    "               <tr style=\"display:none\">\r\n                                <td id=" +
                    "\"tdCancel\" colspan=\"4\">\r\n                                    <a href=\"Computer" +
                    "Upgrade_Algorithms.aspx?Cancel=1\" style=\"margin: 10px 5px 2px 3px; padding: 5px 10" +
                    "px; width: 100px; border-top: 1px solid #cccccc; border-bottom: 1px solid black; bo" +
                    "rder-left: 1px solid #cccccc; border-right: 1px solid black; background: #FCFCFC; te" +
                    "xt-align: center; text-decoration: none; font: normal 12px Verdana; font-weight: bo" +
                    "ld; color: red;\">\r\n                                        ");
            // Index 5, the cancel text literal, becomes the visible text of that link.
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n                                    </a>\r\n                                </td>\r\n" +
                    "                            </tr>\r\n                            ");
            // Indexes 6 and 7 are the upload and upgrade controls. They are rendered as rows of
            // the same table, below the hidden cancel row.
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n                            ");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n                        </table>\r\n                        <table class=\"com" +
                    "puterUpgradeSlotTable\">\r\n                            ");
            // Index 8, the algorithm drivers literal, is rendered alone inside the
            // computerUpgradeSlotTable.
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("\r\n                        </table>\r\n                    </blockquote>\r\n         " +
                    "       </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            } else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_subtabmenucomputerupgrade_ascx @__BuildControlSubtabComputerUpgrade1() {
            uc_subtabmenucomputerupgrade_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_subtabmenucomputerupgrade_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenucomputerupgrade_ascx))));
            } else {
                @__ctrl = new uc_subtabmenucomputerupgrade_ascx();
            }
            this.SubtabComputerUpgrade1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(Page);
            @__ctrl.ID = "SubtabComputerUpgrade1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_subtabmenucomputerupgrade_ascx @__ctrl1 = this.@__BuildControlSubtabComputerUpgrade1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(computer_computerupgrade_algorithms_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master page file is set before any content template is registered, so each
            // template is matched to a placeholder of that master.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // With event validation off, postback and callback values are not checked against the
            // values registered during rendering.
            @__ctrl.EnableEventValidation = false;
            // Culture is set up before the content templates are registered, so the culture is in
            // place when the templates are later instantiated.
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder id in the master page. A template
            // registered under a name the master does not have makes the page fail when it is
            // built.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScriptArea1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            // These literals hold only line breaks from between the Content blocks. A page that
            // uses a master page renders through the master, so they add nothing visible.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static list built by the first constructor, so every request registers the
            // same fourteen files.
            this.AddWrappedFileDependencies(computer_computerupgrade_algorithms_aspx.@__fileDependencies);
            // Turns on request validation, so potentially dangerous values in the form, query
            // string or cookies raise an error when those collections are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 142073605;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
