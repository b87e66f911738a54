/*
 * Builds a page with two boxes and places them in a master page. The first box has a heading, an
 * image and a download button. The second has a heading, three message controls, an upload control
 * and a hidden panel of eight checkboxes with an apply button. FrameworkInitialize runs
 * __BuildControlTree, which sets the master page and registers five content templates. Each
 * template calls small builder methods that create one control, store it in an inherited field
 * and, for the two buttons, wire Click to an inherited handler. A static dependency list is
 * computed by the first constructed instance and reused by every later request.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler for "~/Computer/BackupRestore.aspx". All behaviour beyond building controls
    /// (button handlers, message text, panel visibility changes) comes from the inherited base page
    /// class. IRequiresSessionState gives the request read/write session access, and IHttpHandler
    /// lets the runtime call ProcessRequest on an instance directly.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class computer_backuprestore_aspx : Dalvato.Go.Presentation.Web.Computer.BackupRestore, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by all instances of this page, so the dependency list below is built
        /// only on the first construction within the app domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped file-dependency object shared by every instance. It is filled once by the
        /// constructor and handed to AddWrappedFileDependencies on each request in
        /// FrameworkInitialize. It is typed as object because it is only passed back to the
        /// framework.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance, then builds the shared dependency list
        /// on first use. The path must be set per instance because it is an instance property, even
        /// though the dependency list is static.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public computer_backuprestore_aspx() {
            // The app-relative path identifies this page to the framework; relative URLs and the
            // master page reference resolve against it.
            this.AppRelativeVirtualPath = "~/Computer/BackupRestore.aspx";
            // Only the first instance enters this block. Later instances skip it and reuse the
            // stored dependencies.
            if ((global::ASP.computer_backuprestore_aspx.@__initialized == false)) {
                string[] dependencies;
                // Ten files: the page markup itself, the master page, and eight user controls it
                // embeds. A change to any of them marks this page as out of date.
                dependencies = new string[10];
                dependencies[0] = "~/Computer/BackupRestore.aspx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/PopupStartStop.ascx";
                dependencies[3] = "~/UC/ToolBar.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/PageTitle.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/UC/Upload/UploadFileControl.ascx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/UC/MenuGeneral.ascx";
                // GetWrappedFileDependencies converts the virtual paths into the framework's own
                // dependency object. That object is stored once and added to each request's
                // dependencies in FrameworkInitialize.
                global::ASP.computer_backuprestore_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the dependency object is stored, so a reader that
                // sees true also finds the field filled.
                global::ASP.computer_backuprestore_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the current profile. The cast requires Context.Profile to be a
        /// DefaultProfile; any other non-null type throws InvalidCastException at the point of
        /// access.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application object for this request. The explicit cast throws if the
        /// running application instance is not the global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template body for the master's "ScriptArea" placeholder: a single literal that
        /// references the drag-and-drop upload script. The upload control in the content area
        /// relies on it at runtime.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScriptArea1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            // Static markup added as a LiteralControl, so it is emitted verbatim with no server
            // processing. The script path is root-relative and does not depend on the page's
            // folder.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/dropzone/drop" +
                        "zone.min.js\"></script>\r\n"));
        }
        
        /// <summary>
        /// Creates the toolbar user control for the "ToolbarArea" template and stores it in the
        /// inherited ToolBar1 field so base-class code can reach it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            // When the runtime has a WebObjectActivator configured, the control is resolved
            // through it, which allows dependency injection. Otherwise it is constructed directly.
            // The same choice is repeated in every builder below.
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            // The field is assigned before initialization and ID assignment, so the reference is
            // available as soon as the builder returns and the template adds it to the tree.
            this.ToolBar1 = @__ctrl;
            // User controls must be initialized against the owning page before use; this links the
            // control to this.Page so its own markup and lifecycle run correctly.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "ToolbarArea": whitespace, the toolbar control, then a newline, added
        /// in that order so the rendered markup keeps its layout.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The builder both creates the control and assigns ToolBar1. Calling it here is the
            // only place that field is filled.
            global::ASP.uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the Literal stored in modalPopupCSSLink for the CSS area. No Text is given here,
        /// so it renders nothing unless Text is set later in the page lifecycle.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            // Setting TemplateControl ties the literal to this page, so resource lookups and
            // relative paths resolve against the page rather than the master.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for the master's "CssArea": the modalPopupCSSLink literal followed by two
        /// static stylesheet links for the upload widget.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlCss1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The literal comes before the fixed links, so any stylesheet markup written into it
            // is emitted ahead of the upload styles.
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            @__parser.AddParsedSubObject(@__ctrl1);
            // Two root-relative stylesheet links emitted verbatim after the literal; they style
            // the drop area used by the upload control.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" type=\"text/css" +
                        "\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/dropzon" +
                        "e.min.css\" type=\"text/css\" media=\"screen\" />\r\n"));
        }
        
        /// <summary>
        /// Creates the javaScriptPlaceHolder literal, placed at the top of the content area. Inline
        /// script written into its Text by the page class appears after the row-hiding script and
        /// before the message controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavaScriptPlaceHolder() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the general-message user control for GeneralMessageRestartNeeded, shown at the
        /// top of the content area above both boxes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessageRestartNeeded() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessageRestartNeeded = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageRestartNeeded";
            global::System.Web.UI.IAttributeAccessor @__attrParser = ((global::System.Web.UI.IAttributeAccessor)(@__ctrl));
            // ExtraCssClass goes through the attribute accessor rather than a typed property, so
            // the user control receives the string "actionfeedback" as a named attribute.
            // generalMessage uses the same value; warningMessage gets none.
            @__attrParser.SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the literal stored in literalBoxtitleBackup. It renders inside the first box's
        /// h5 heading; its Text is not set here, so the heading is empty unless Text is assigned
        /// later.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralBoxtitleBackup() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.literalBoxtitleBackup = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxtitleBackup";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the image shown beside the download button. No ImageUrl is set here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image @__BuildControlimageDownloadBackup() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.imageDownloadBackup = @__ctrl;
            @__ctrl.TemplateControl = this;
            // ApplyStyleSheetSkin applies any theme skin to the control before its ID is set, so
            // the skin can supply defaults that later property assignments override.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "imageDownloadBackup";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the button stored in buttonDownloadBackup and wires its Click event to
        /// buttonDownloadBackup_Click on the inherited class. That handler is the only server
        /// action for the first box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbuttonDownloadBackup() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.buttonDownloadBackup = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "buttonDownloadBackup";
            // Removing the handler before adding it leaves exactly one subscription, even if the
            // builder runs again on the same control.
            @__ctrl.Click -= new global::System.EventHandler(this.buttonDownloadBackup_Click);
            @__ctrl.Click += new global::System.EventHandler(this.buttonDownloadBackup_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the literal stored in literalBoxTitleRestore, the h5 heading text of the second
        /// box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitleRestore() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitleRestore = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitleRestore";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the warningMessage user control, the first of two message controls under the
        /// second box's heading. Unlike the others, it gets no ExtraCssClass attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlwarningMessage() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.warningMessage = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "warningMessage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the generalMessage control, placed directly after warningMessage in the second
        /// box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlgeneralMessage() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.generalMessage = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "generalMessage";
            global::System.Web.UI.IAttributeAccessor @__attrParser = ((global::System.Web.UI.IAttributeAccessor)(@__ctrl));
            // Same attribute and value as GeneralMessageRestartNeeded, so both controls get the
            // "actionfeedback" class through the same mechanism.
            @__attrParser.SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the litLoadingInProgress literal. It sits inside the fileLoader div, which
        /// starts with display:none, so its text shows only when client script makes that div
        /// visible.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitLoadingInProgress() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litLoadingInProgress = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLoadingInProgress";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the litCancelUpgrade literal used as the text of the cancel link. Its table row
        /// starts hidden with display:none, so the link stays invisible unless client script
        /// changes that style.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitCancelUpgrade() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litCancelUpgrade = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litCancelUpgrade";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the upload user control stored in uploadRestoreFile. It is added directly inside
        /// the second box's table, between the hidden cancel row and litRestoreDeletion.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadRestoreFile() {
            global::ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_upload_uploadfilecontrol_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadRestoreFile = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadRestoreFile";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the litRestoreDeletion literal. It sits between table rows rather than inside a
        /// cell, so any markup written to it must itself form valid table content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitRestoreDeletion() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litRestoreDeletion = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litRestoreDeletion";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the litMessage literal. It sits inside a tr with no td of its own, so text
        /// written to it must include its own cell markup to render as table content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitMessage() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litMessage = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litMessage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first of eight option checkboxes placed in panelRestore. Unlike the
        /// literals, these checkboxes and the apply button do not set TemplateControl; they get a
        /// skin and an ID only. No Text or Checked value is given here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxNetworkNamingSnapshot() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxNetworkNamingSnapshot = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxNetworkNamingSnapshot";
            return @__ctrl;
        }
        
        /// <summary>
        /// Second option checkbox, the rules one; it has the same setup as the snapshot checkbox
        /// above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxNetworkNamingRules() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxNetworkNamingRules = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxNetworkNamingRules";
            return @__ctrl;
        }
        
        /// <summary>
        /// Third option checkbox, for device templates; it has the same skin-then-ID setup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxDeviceTemplates() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxDeviceTemplates = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxDeviceTemplates";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fourth option checkbox, for alarm configuration.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxAlarmConfiguration() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxAlarmConfiguration = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxAlarmConfiguration";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fifth option checkbox, for scheduled actions.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxScheduledActions() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxScheduledActions = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxScheduledActions";
            return @__ctrl;
        }
        
        /// <summary>
        /// Sixth option checkbox, for layout pages.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxLayoutPages() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxLayoutPages = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxLayoutPages";
            return @__ctrl;
        }
        
        /// <summary>
        /// Seventh option checkbox, for generic settings. It is the only option with an image in
        /// its left cell, the NeedRestart icon added by the panel builder.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxGenericSettings() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxGenericSettings = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxGenericSettings";
            return @__ctrl;
        }
        
        /// <summary>
        /// Eighth and last option checkbox, for device drivers. It sits in the row just above the
        /// apply button.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxDeviceDrivers() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxDeviceDrivers = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxDeviceDrivers";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the button stored in buttonApplySelected and wires its Click to
        /// buttonApplySelected_Click on the inherited class. When it posts back, the checkbox
        /// states in the panel are available to that handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbuttonApplySelected() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.buttonApplySelected = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "buttonApplySelected";
            global::System.Web.UI.IAttributeAccessor @__attrParser = ((global::System.Web.UI.IAttributeAccessor)(@__ctrl));
            // The inline style goes through the attribute accessor, so it is rendered as a plain
            // HTML style attribute with a fixed 100px width.
            @__attrParser.SetAttribute("style", "width:100px");
            // The remove-then-add pairing keeps the Click handler attached only once, matching the
            // download button's wiring.
            @__ctrl.Click -= new global::System.EventHandler(this.buttonApplySelected_Click);
            @__ctrl.Click += new global::System.EventHandler(this.buttonApplySelected_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates panelRestore and fills it with a two-column table: a one-column-wide left cell,
        /// mostly empty, and the eight checkboxes followed by the apply button in the right column.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpanelRestore() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Panel();
            }
            this.panelRestore = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "panelRestore";
            // The panel starts hidden, so none of the checkboxes or the apply button render until
            // code sets Visible to true. While it is hidden, those controls produce no markup on
            // the client.
            @__ctrl.Visible = false;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            // Static table markup and the child controls are added in strict alternation.
            // Reordering these calls would move checkboxes into the wrong rows or break the
            // table's tags.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    <table>\r\n                                        <tbody>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl1 = this.@__BuildControlcheckBoxNetworkNamingSnapshot();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl2 = this.@__BuildControlcheckBoxNetworkNamingRules();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl3 = this.@__BuildControlcheckBoxDeviceTemplates();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl4 = this.@__BuildControlcheckBoxAlarmConfiguration();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl5 = this.@__BuildControlcheckBoxScheduledActions();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td />\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl6 = this.@__BuildControlcheckBoxLayoutPages();
            @__parser.AddParsedSubObject(@__ctrl6);
            // This row's left cell holds a restart icon. It lines up beside the generic-settings
            // checkbox added next, which is the only option with a marker.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td>\r\n                                                    <img src=\"../media/img/Others/Settings/NeedRestart.png\" />\r\n                                                </td>\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl7 = this.@__BuildControlcheckBoxGenericSettings();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td/>\r\n                                                <td>\r\n                                                    "));
            global::System.Web.UI.WebControls.CheckBox @__ctrl8 = this.@__BuildControlcheckBoxDeviceDrivers();
            @__parser.AddParsedSubObject(@__ctrl8);
            // The last row's right cell spans four columns although the rows above have two; it
            // holds the apply button.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td></td>\r\n                                                <td id=\"td2\" colspan=\"4\">\r\n                                                    "));
            global::System.Web.UI.WebControls.Button @__ctrl9 = this.@__BuildControlbuttonApplySelected();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                                </td>\r\n                                            </tr>\r\n                                        </tbody>\r\n                                    </table>\r\n                                "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "ContentArea": an inline row-hiding script, then the backup box and
        /// the restore box. Controls and static markup are added in document order, so call order
        /// here fixes the rendered layout.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            // On DOM ready, the script finds every span with class spanLinkClass whose innerHTML
            // is empty and hides its enclosing table row. For example, a span rendered as an empty
            // string causes its tr to get display:none.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\"\r\n        window.addEvent('domready', function() {\r\n\r\n            document.getElements('span.spanLinkClass').each(function(spn) {\r\n                if (spn.innerHTML.length < 1) {\r\n                    var myTr = spn.getParent().getParent('tr');\r\n                    myTr.setStyle('display', 'none');\r\n                }\r\n            });\r\n\r\n        });\r\n        //]]>\r\n    </script>\r\n\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControljavaScriptPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The restart-needed message sits between the script placeholder and the first box, so
            // it renders above both the backup and restore sections.
            global::ASP.uc_generalmessage_ascx @__ctrl2 = this.@__BuildControlGeneralMessageRestartNeeded();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div id=\"Div1\">\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td>\r\n                    <blockquote class=\"detail\">\r\n                        <h5>\r\n                            "));
            // The backup heading literal is placed inside the first box's h5, followed by a
            // one-row table holding the image and the download button.
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControlliteralBoxtitleBackup();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    "));
            global::System.Web.UI.WebControls.Image @__ctrl4 = this.@__BuildControlimageDownloadBackup();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                                <td>\r\n                                    "));
            // The download button is the second cell of that row. It is the only interactive
            // control in the first box.
            global::System.Web.UI.WebControls.Button @__ctrl5 = this.@__BuildControlbuttonDownloadBackup();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td>\r\n                    <blockquote class=\"detail\">\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl6 = this.@__BuildControlliteralBoxTitleRestore();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        "));
            global::ASP.uc_generalmessage_ascx @__ctrl7 = this.@__BuildControlwarningMessage();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            global::ASP.uc_generalmessage_ascx @__ctrl8 = this.@__BuildControlgeneralMessage();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Static markup with a hidden fileLoader div holding a progress image;
            // litLoadingInProgress is inserted inside its paragraph.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        <!-- ### WAIT-UPLOADING ### -->\r\n                        <div id=\"fileLoader\" class=\"generalmessage updateprogress\" style=\"display: none;\">\r\n                            <p>\r\n                                <img src=\"/media/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl9 = this.@__BuildControllitLoadingInProgress();
            @__parser.AddParsedSubObject(@__ctrl9);
            // A hidden row whose link points back to this page with Cancel=1 in the query string;
            // litCancelUpgrade supplies the link text.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            </p>\r\n                        </div>\r\n                        <table>\r\n                            <tr style=\"display:none\">\r\n                                <td id=\"tdCancel\">\r\n                                    <a href=\"BackupRestore.aspx?Cancel=1\" style=\"margin: 10px 5px 2px 3px; padding: 5px 10px; width: 100px; border-top: 1px solid #cccccc; border-bottom: 1px solid black; border-left: 1px solid #cccccc; border-right: 1px solid black; background: #FCFCFC; text-align: center; text-decoration: none; font: normal 12px Verdana; font-weight: bold; color: red;\">\r\n                                        "));
            global::System.Web.UI.WebControls.Literal @__ctrl10 = this.@__BuildControllitCancelUpgrade();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    </a>\r\n                                </td>\r\n                            </tr>\r\n                            "));
            // The upload control is added directly into the table after the hidden cancel row. The
            // dropzone script and styles from the other two templates support it.
            global::ASP.uc_upload_uploadfilecontrol_ascx @__ctrl11 = this.@__BuildControluploadRestoreFile();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl12 = this.@__BuildControllitRestoreDeletion();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            <tr>\r\n                                "));
            // litMessage is placed inside an otherwise empty tr, before the row that holds the
            // restore panel.
            global::System.Web.UI.WebControls.Literal @__ctrl13 = this.@__BuildControllitMessage();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            </tr>\r\n                            <tr>\r\n                                "));
            // The restore panel is placed inside its own tr, as the last content of the second
            // box. While Visible is false it contributes no markup.
            global::System.Web.UI.WebControls.Panel @__ctrl14 = this.@__BuildControlpanelRestore();
            @__parser.AddParsedSubObject(@__ctrl14);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Creates the page-title user control and stores it in the inherited PageTitle1 field for
        /// the "PageTitleArea" template.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Template body for "PageTitleArea": whitespace, the page-title control, then a newline.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Sets up the page before any template is instantiated: master page, culture, and the five
        /// content templates. The order matters because the master page file has to be known before
        /// the master is created.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.computer_backuprestore_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            @__ctrl.EnableEventValidation = false;
            // Culture is set before the templates are registered, so controls created later format
            // and look up resources with the request culture already in place.
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in WorkingArea.master; a name with no
            // matching placeholder makes the framework throw when it applies the master. The
            // builder delegates run only when the master instantiates the templates.
            this.AddContentTemplate("ScriptArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlScriptArea1)));
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("CssArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // After the templates, only whitespace literals are added directly to the page. With a
            // master page, content outside Content blocks must be whitespace, which is why these
            // are plain newlines.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs during page construction, before the normal lifecycle events: base setup first,
        /// then the control tree, then the file dependencies, then request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, so the framework's page state is ready before
            // the control tree is built on top of it.
            base.FrameworkInitialize();
            // Builds the page's own tree. Fields such as ToolBar1 or panelRestore stay null until
            // the master instantiates the corresponding template.
            this.@__BuildControlTree(this);
            // Adds the shared dependency object built in the constructor to this request, so
            // changes to any of the ten files cause the page to be rebuilt.
            this.AddWrappedFileDependencies(global::ASP.computer_backuprestore_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation, so form, query string and cookie values are
            // checked when they are first read later in the request.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for this page type. The framework uses it to identify the page
        /// type, for example when checking view state on postback, so the value must stay the same
        /// between requests.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1856060976;
        }
        
        /// <summary>
        /// Passes the request straight to the base page, which runs the full lifecycle: init, load,
        /// postback events such as the two button clicks, and render.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
