/*
 * Builds the computer upgrade page on top of the WorkingArea.master master page.
 * FrameworkInitialize calls __BuildControlTree, which registers six content templates by
 * placeholder name. When the master instantiates each template, its method emits static HTML
 * literals and places the controls built by the __BuildControl… factories between them. Each
 * factory creates its control through HttpRuntime.WebObjectActivator when one is registered, and
 * with new otherwise. It then stores the control in a field inherited from ComputerUpgrade, so the
 * base class can fill or read it, and assigns a fixed ID. A static flag lets the constructor wrap
 * the file dependency list on the first construction, and later instances reuse it.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Fields such as ToolBar1, uploadPackage and litLanguages come from ComputerUpgrade and are
    /// assigned here. IRequiresSessionState makes ASP.NET give requests served by this handler read
    /// and write access to session state.
    /// </summary>
    public class computer_computerupgrade_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade, 
        System.Web.SessionState.IRequiresSessionState, 
        System.Web.IHttpHandler {
        
        /// <summary>
        /// Starts false and becomes true at the end of the first constructor run. After that, later
        /// constructions skip rebuilding __fileDependencies.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the opaque result of GetWrappedFileDependencies. FrameworkInitialize passes it to
        /// AddWrappedFileDependencies on every request, so the constructor must have filled it
        /// before that point.
        /// </summary>
        private static object __fileDependencies;
        
        [DebuggerNonUserCode()]
        public computer_computerupgrade_aspx() {
            // Set on every instance, unlike the dependency list, because each page object needs
            // its own app-relative path for resolving "~" URLs.
            this.AppRelativeVirtualPath = "~/Computer/ComputerUpgrade.aspx";
            // The dependency list is built only when the static flag is still false, so the work
            // is done once and shared by all later instances.
            if ((__initialized == false)) {
                // Twelve slots: the page itself, the master page and ten .ascx user controls. The
                // array size must match the number of assigned entries, or the unused slots stay
                // null.
                string[] dependencies = new String[12];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupStartStop.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/SubtabMenuComputerUpgrade.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/UC/Upload/UploadFileControl.ascx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/Computer/ComputerUpgrade.aspx";
                dependencies[10] = "~/UC/SubtabItem.ascx";
                dependencies[11] = "~/UC/MenuGeneral.ascx";
                // The paths are wrapped first and the flag is set afterwards, so the flag only
                // turns true once the list has been stored.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile. If the configured profile has another type, the
        /// cast throws InvalidCastException when the property is read.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax. The same cast rule applies: a
        /// different application type throws on access.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// __BuildControlScriptArea1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlScriptArea1(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/dropzone/d" +
                        "ropzone.min.js\"></script>\r\n"));
        }

        /// <summary>
        /// __BuildControlToolBar1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_toolbar_ascx __BuildControlToolBar1() {
            // Factory for the toolbar user control. It is called only from __BuildControlContent2,
            // when the master instantiates the ToolbarArea template.
            uc_toolbar_ascx @__ctrl;
            // When a WebObjectActivator is registered, it supplies the instance, so dependency
            // injection can construct the control. The result is cast, so the activator must
            // return this exact type or a subtype.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            // Assigning the inherited field before initialization lets ComputerUpgrade reach the
            // toolbar as soon as the control exists.
            this.ToolBar1 = @__ctrl;
            // User controls are bound to the hosting page with InitializeAsUserControl, which ties
            // them into the page's lifecycle. Plain Literal controls below instead get
            // TemplateControl set directly.
            @__ctrl.InitializeAsUserControl(this.Page);
            // The ID fixes the control's naming-container-relative identity and its client ID.
            // Changing it breaks any lookup or script that uses the name.
            @__ctrl.ID = "ToolBar1";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlContent2 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // Child controls are added to the same container as the whitespace literals. The order
            // of AddParsedSubObject calls is the order in which everything renders.
            System.Web.UI.Control @__parentCtrl = __ctrl;
            uc_toolbar_ascx @__ctrl1 = this.__BuildControlToolBar1();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// __BuildControlmodalPopupCSSLink control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink() {
            // Factory for the literal placed first in the CssArea template. It renders nothing
            // until code elsewhere sets its Text.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            // TemplateControl = this lets the literal resolve app-relative paths against this
            // page.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlCss1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlCss1(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // The modalPopupCSSLink literal is added before the two dropzone stylesheet links.
            // Anything the base class writes into it therefore appears ahead of those links in the
            // head content.
            System.Web.UI.Control @__parentCtrl = __ctrl;
            System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControlmodalPopupCSSLink();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" type=\"text/css\" m" +
                        "edia=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/dropzone.min.css\" typ" +
                        "e=\"text/css\" media=\"screen\" />\r\n"));
        }
        
        /// <summary>
        /// __BuildControljavaScriptPlaceHolder control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControljavaScriptPlaceHolder() {
            // Literal placed right after the inline domready script in ContentArea. It gives the
            // base class a slot to inject further script or markup.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlGeneralMessage1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            // First of four message boxes in ContentArea. Its ExtraCssClass value of
            // "actionfeedback" goes through IAttributeAccessor rather than a typed property.
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlGeneralMessageRestartNeeded control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessageRestartNeeded() {
            // Second message box, built like GeneralMessage1 with the same "actionfeedback" extra
            // class but a separate ID, so the base class can show it independently.
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessageRestartNeeded = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageRestartNeeded";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlGeneralMessageWarning control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessageWarning() {
            // Third message box. Unlike the other GeneralMessage instances it gets no
            // ExtraCssClass attribute, so it renders with the control's default styling.
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessageWarning = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageWarning";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControllitLoadingInProgress control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControllitLoadingInProgress() {
            // Text for the "fileLoader" progress panel. The panel starts with display:none, so
            // this literal is only seen once client code reveals the panel.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litLoadingInProgress = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLoadingInProgress";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControllitCancelUpgrade control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControllitCancelUpgrade() {
            // Caption of the cancel link inside the progress panel. The link itself points back to
            // ComputerUpgrade.aspx with Cancel=1 in the query string.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litCancelUpgrade = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litCancelUpgrade";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlliteralBoxTitle control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlliteralBoxTitle() {
            // Heading text of the first detail box, written inside its h5 element.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControluploadPackage control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_upload_uploadfilecontrol_ascx __BuildControluploadPackage() {
            // First of three UploadFileControl instances on the page. Each gets its own ID, field
            // and status message so the three upload areas stay separate.
            uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_upload_uploadfilecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadPackage = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadPackage";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlGeneralMessageUploadApplicationState control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessageUploadApplicationState() {
            // Status message placed in a full-width row (colspan 4) directly under the package
            // upload control, with the "actionfeedback" class.
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessageUploadApplicationState = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageUploadApplicationState";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControluploadTools control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_upload_uploadfilecontrol_ascx __BuildControluploadTools() {
            // Second upload control, placed in the same table right after the package upload's
            // status row.
            uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_upload_uploadfilecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadTools = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadTools";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlGeneralMessageUploadToolsState control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessageUploadToolsState() {
            // Status message for the tools upload, built like the package status message and
            // placed in its own colspan-4 row.
            uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessageUploadToolsState = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageUploadToolsState";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlliteralBoxTitleLanguages control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControlliteralBoxTitleLanguages() {
            // Heading text of the second detail box, which holds the languages upload.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitleLanguages = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitleLanguages";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControluploadLanguages control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_upload_uploadfilecontrol_ascx __BuildControluploadLanguages() {
            // Third upload control. Unlike the other two, no GeneralMessage row follows it; the
            // languages table rendered by litLanguages comes next.
            uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_upload_uploadfilecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadLanguages = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadLanguages";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControllitLanguages control.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal __BuildControllitLanguages() {
            // Fills the table with class computerUpgradeSlotTable. Its Text must be table rows,
            // since the literal sits directly between the table tags.
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litLanguages = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLanguages";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlContent3 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\"" +
                        "\r\n        window.addEvent(\'domready\',function() {\r\n\r\n            document.getElements(\'span." +
                        "spanLinkClass\').each(function(spn) {\r\n                if (spn.innerHTML.length < 1) " +
                        "{\r\n                    var myTr = spn.getParent().getParent(\'tr\');\r\n                 " +
                        "   myTr.setStyle(\'display\', \'none\');\r\n                }\r\n            });\r\n\r\n       " +
                        " });\r\n        //]]>\r\n    </script>\r\n\r\n    "));
            // The script above runs on domready. For every span with class spanLinkClass whose
            // innerHTML is empty, it takes the span's parent, walks up to the nearest tr and hides
            // that row. For example, an empty span inside a td hides the whole row holding that
            // td. It relies on window.addEvent and document.getElements being provided by a script
            // loaded elsewhere.
            System.Web.UI.Control @__parentCtrl = __ctrl;
            System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControljavaScriptPlaceHolder();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // The three message boxes render in the order GeneralMessage1,
            // GeneralMessageRestartNeeded, GeneralMessageWarning, all above the progress panel and
            // the main box.
            uc_generalmessage_ascx @__ctrl2 = this.__BuildControlGeneralMessage1();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_generalmessage_ascx @__ctrl3 = this.__BuildControlGeneralMessageRestartNeeded();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // After the warning box comes the "fileLoader" panel, which starts hidden. Nothing in
            // this class changes its display style.
            uc_generalmessage_ascx @__ctrl4 = this.__BuildControlGeneralMessageWarning();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n\r\n    <!-- ### WAIT-UPLOADING ### -->\r\n    <div id=\"fileLoader\" class=\"generalm" +
                        "essage updateprogress\" style=\"display: none;\">\r\n        <p>\r\n            <img src=\"/m" +
                        "edia/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n            "));
            // The loading text sits next to the Progress3.gif image inside the hidden panel's
            // paragraph.
            System.Web.UI.WebControls.Literal @__ctrl5 = this.__BuildControllitLoadingInProgress();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl5);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n        </p>\r\n        <table>\r\n            <tr>\r\n                <td id=\"tdCancel\" colsp" +
                        "an=\"4\">\r\n                    <a href=\"ComputerUpgrade.aspx?Cancel=1\" style=\"margin: 10p" +
                        "x 5px 2px 3px; padding: 5px 10px; width: 100px; border-top: 1px solid #cccccc; bo" +
                        "rder-bottom: 1px solid black; border-left: 1px solid #cccccc; border-right: 1px s" +
                        "olid black; background: #FCFCFC; text-align: center; text-decoration: none; font:" +
                        " normal 12px Verdana; font-weight: bold; color: red;\">\r\n                        "));
            // The cancel caption becomes the content of the red inline-styled anchor, so the
            // link's text comes entirely from litCancelUpgrade.
            System.Web.UI.WebControls.Literal @__ctrl6 = this.__BuildControllitCancelUpgrade();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl6);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                    </a>\r\n                </td>\r\n            </tr>\r\n        </table>" +
                        "\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEntry\">\r\n            <t" +
                        "r>\r\n                <td class=\"wdeRecordDetail\">\r\n                    <blockquote cl" +
                        "ass=\"detail\" style=\"min-height: 25em\">\r\n                        <h5>\r\n                " +
                        "            "));
            // Opens the "box" layout: a wkaDataEntry table whose detail cell holds two blockquote
            // sections, each with an h5 title.
            System.Web.UI.WebControls.Literal @__ctrl7 = this.__BuildControlliteralBoxTitle();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl7);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                         " +
                        "   "));
            // The package upload control sits directly inside a table element between rows. Its
            // rendered markup therefore has to be table rows for the HTML to stay valid.
            uc_upload_uploadfilecontrol_ascx @__ctrl8 = this.__BuildControluploadPackage();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl8);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                            <tr><td colspan=\"4\"> "));
            // Rows for the package status, then the tools upload and its status, keep a
            // four-column layout through colspan="4".
            uc_generalmessage_ascx @__ctrl9 = this.__BuildControlGeneralMessageUploadApplicationState();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl9);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("</td></tr>\r\n                            "));
            // The tools upload follows the package status row inside the same table and the same
            // first blockquote (min-height 25em).
            uc_upload_uploadfilecontrol_ascx @__ctrl10 = this.__BuildControluploadTools();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl10);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                            <tr><td colspan=\"4\"> "));
            // The tools status row closes the first table and blockquote. The markup after it
            // opens the second blockquote for languages.
            uc_generalmessage_ascx @__ctrl11 = this.__BuildControlGeneralMessageUploadToolsState();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl11);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("</td></tr>\r\n\r\n                         </table>\r\n                    </blockquote>\r\n\r\n    " +
                        "               <blockquote class=\"detail\">\r\n                        <h5>\r\n           " +
                        "                 "));
            // The languages heading opens the second blockquote, mirroring literalBoxTitle in the
            // first.
            System.Web.UI.WebControls.Literal @__ctrl12 = this.__BuildControlliteralBoxTitleLanguages();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl12);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                         " +
                        "   "));
            // The languages upload gets its own table, separate from the computerUpgradeSlotTable
            // that follows.
            uc_upload_uploadfilecontrol_ascx @__ctrl13 = this.__BuildControluploadLanguages();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl13);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                         </table>\r\n                         <table class=\"computerUpg" +
                        "radeSlotTable\">\r\n                            "));
            // litLanguages is the last control in ContentArea. The trailing literal then closes
            // the slot table, the blockquote, the cell, the row, the layout table and the "box"
            // div.
            System.Web.UI.WebControls.Literal @__ctrl14 = this.__BuildControllitLanguages();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl14);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n              " +
                        "  </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// __BuildControlPageTitle1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_pagetitle_ascx __BuildControlPageTitle1() {
            // Factory for the page title control, used only by the PageTitleArea template.
            uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlContent5 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // PageTitleArea holds just the title control wrapped in whitespace.
            System.Web.UI.Control @__parentCtrl = __ctrl;
            uc_pagetitle_ascx @__ctrl1 = this.__BuildControlPageTitle1();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// __BuildControlSubtabComputerUpgrade1 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private uc_subtabmenucomputerupgrade_ascx __BuildControlSubtabComputerUpgrade1() {
            // Factory for the sub-tab menu control, used only by the SubtabsArea template.
            uc_subtabmenucomputerupgrade_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_subtabmenucomputerupgrade_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenucomputerupgrade_ascx))));
            }
            else {
                @__ctrl = new uc_subtabmenucomputerupgrade_ascx();
            }
            this.SubtabComputerUpgrade1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabComputerUpgrade1";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlContent4 control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n    "));
            // SubtabsArea holds just the sub-tab menu wrapped in whitespace.
            System.Web.UI.Control @__parentCtrl = __ctrl;
            uc_subtabmenucomputerupgrade_ascx @__ctrl1 = this.__BuildControlSubtabComputerUpgrade1();
            ((System.Web.UI.IParserAccessor)(@__parentCtrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// __BuildControlTree control.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlTree(computer_computerupgrade_aspx __ctrl) {
            // The master page must be assigned while the control tree is built, before the page's
            // PreInit stage ends, because the content templates below are matched against its
            // placeholders. EnableEventValidation = false turns off ASP.NET's check that
            // posted-back event arguments match values rendered by the server.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            __ctrl.EnableEventValidation = false;
            // Runs the page's culture hook before any content template is registered.
            // Culture-dependent values resolved later in the lifecycle then use the culture it
            // sets.
            this.InitializeCulture();
            // Each key must equal a ContentPlaceHolder ID in the master page. The build methods
            // run only when the master instantiates the template, not here. The names do not
            // follow the method numbers: Content2 maps to ToolbarArea, Content4 to SubtabsArea and
            // Content5 to PageTitleArea.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlScriptArea1)));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlCss1)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base implementation runs first. The tree is then built, so the master page and
            // content templates are set up before the page lifecycle continues.
            base.FrameworkInitialize();
            // Builds on this same instance. The argument and this are the same object, so the
            // MasterPageFile and template settings apply to the running page.
            this.__BuildControlTree(this);
            // Uses the static list filled by the constructor, which has always run by the time
            // FrameworkInitialize is called on this instance.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Enables request validation. The form, query string and cookies are then checked for
            // HTML-like input when first read, and HttpRequestValidationException is thrown if a
            // value fails.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value that ASP.NET uses to tell this page type apart, for example when
        /// checking view state. Changing it changes that identity.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1202320345;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Hands the request to the Page handler pipeline, which runs the full page lifecycle,
            // including FrameworkInitialize.
            base.ProcessRequest(context);
        }
    }
}
