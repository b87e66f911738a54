/*
 * Builds the server control tree for the computer upgrade plant page and hands each request to its
 * base page class. The constructor records the paths of the page, master page and user-control
 * files once, in static fields shared by every instance. FrameworkInitialize then builds the tree,
 * attaches those dependencies and turns on request input validation. Building the tree sets the
 * master page and registers six content templates, one per placeholder. When a template runs, it
 * appends literal markup and controls in document order and calls one small builder per named
 * control, which creates the control, stores it in the matching base-class field and sets its ID.
 */
namespace ASP {
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    using System.Web.DynamicData;
    using System.Web.Routing;
    using Dalvato.Go.Backend.Shared;
    
    
    /// <summary>
    /// Inherits the fields and page logic from ComputerUpgrade_Plant. Implementing
    /// IRequiresSessionState asks the runtime for read-write session state, and implementing
    /// IHttpHandler lets the runtime call ProcessRequest on this type directly.
    /// </summary>
    public class computer_computerupgrade_plant_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Plant, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once an instance has filled __fileDependencies. Because it is static, one
        /// flag covers every request to this page within the application domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that the first constructor builds and every later
        /// FrameworkInitialize reuses. It stays null until the first constructor run has finished.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public computer_computerupgrade_plant_aspx() {
            string[] dependencies;
            // Each instance needs this path, since the static fields below carry only the
            // dependency list.
            base.AppRelativeVirtualPath = "~/Computer/ComputerUpgrade_Plant.aspx";
            // Checked without a lock, so two first requests may both build the list; each builds
            // the same thirteen entries.
            if ((ASP.computer_computerupgrade_plant_aspx.@__initialized == false)) {
                // Holds thirteen entries: the page itself, its master page at index 8 and eleven
                // user controls. Each slot is assigned by index, so adding a dependency means
                // enlarging the array as well as adding a line.
                dependencies = new string[13];
                dependencies[0] = "~/Computer/ComputerUpgrade_Plant.aspx";
                dependencies[1] = "~/UC/GeneralMessage.ascx";
                dependencies[2] = "~/UC/PopupStartStop.ascx";
                dependencies[3] = "~/UC/ToolBar.ascx";
                dependencies[4] = "~/UC/ParameterMapFileSlot.ascx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/UC/PageTitle.ascx";
                dependencies[7] = "~/UC/SubtabMenuComputerUpgrade.ascx";
                dependencies[8] = "~/WorkingArea.master";
                dependencies[9] = "~/UC/Upload/UploadFileControl.ascx";
                dependencies[10] = "~/UC/WebApiStats.ascx";
                dependencies[11] = "~/UC/SubtabItem.ascx";
                dependencies[12] = "~/UC/MenuGeneral.ascx";
                // The paths are wrapped into the form AddWrappedFileDependencies takes before they
                // are stored. The flag is set only after this succeeds, so if the call throws, the
                // flag stays false and the next instance tries again.
                ASP.computer_computerupgrade_plant_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.computer_computerupgrade_plant_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the request's profile as a DefaultProfile. The cast throws InvalidCastException
        /// if Context.Profile is some other type, and passes a null profile through as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returns the request's application object cast to global_asax. The same cast rules apply
        /// as for Profile: a wrong type throws and null passes through.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Fills the ScriptArea placeholder with a single literal, a script tag that loads
        /// dropzone.min.js from the site's script folder. The matching dropzone stylesheets are
        /// added by the CssArea template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScriptArea1(System.Web.UI.Control @__ctrl) {
            // Each piece is added through IParserAccessor, so it becomes a child of the
            // placeholder control, and the order of the calls is the order of the rendered output.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=" +
                        "\"/script/dropzone/dropzone.min.js\"></script>\r\n"));
        }
        
        /// <summary>
        /// Creates the toolbar user control that the ToolbarArea template places in the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            ASP.uc_toolbar_ascx @__ctrl;
            // If the application has set a WebObjectActivator, the control is obtained from that
            // service, which can supply or inject the instance; otherwise it is constructed
            // directly. Every builder in this class makes the same choice.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                // The cast throws InvalidCastException if the activator returns an object of a
                // different type.
                @__ctrl = ((ASP.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_toolbar_ascx();
            }
            // The control is stored in the base-class field before it is initialized, so the page
            // logic works on the same instance that gets rendered.
            this.ToolBar1 = @__ctrl;
            // A user control is initialized against the owning page so it can run its own
            // framework initialization and build its children. The Literal builders set
            // TemplateControl instead.
            @__ctrl.InitializeAsUserControl(this.Page);
            // The ID becomes part of the control's UniqueID within its content placeholder.
            @__ctrl.ID = "ToolBar1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ToolbarArea: a run of whitespace, the toolbar from __BuildControlToolBar1, then a
        /// line break.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the Literal at the start of CssArea, placed ahead of the dropzone link tags. No
        /// Text is set here, so anything it emits comes from code that sets its Text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            // Records this page as the Literal's containing template. This is the Literal
            // counterpart of InitializeAsUserControl.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills CssArea with the modalPopupCSSLink Literal followed by link tags for the dropzone
        /// basic and main stylesheets. Whatever markup the Literal carries therefore comes before
        /// both stylesheets.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/script/dropzone/basic.min.css\" " +
                        "type=\"text/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/scr" +
                        "ipt/dropzone/dropzone.min.css\" type=\"text/css\" media=\"screen\" />\r\n"));
        }
        
        /// <summary>
        /// Creates the Literal that ContentArea places right after its inline domready script and
        /// before the message controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControljavaScriptPlaceHolder() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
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
        /// Creates the first of two general message controls shown above the progress box and the
        /// upload boxes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            ASP.uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            // After the ID is set, ExtraCssClass is given the value actionfeedback as a string
            // attribute through IAttributeAccessor rather than through a typed property. What the
            // control does with it depends on the message control.
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Built the same way as GeneralMessage1, with the same actionfeedback attribute. It gives
        /// the page a second message slot that can be addressed through its own field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generalmessage_ascx @__BuildControlGeneralMessageRestartNeeded() {
            ASP.uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessageRestartNeeded = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageRestartNeeded";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal that supplies the text shown next to the progress image inside the
        /// hidden fileLoader div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControllitLoadingInProgress() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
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
        /// Creates the Literal that supplies the visible label of the cancel link in the fileLoader
        /// box. Without Text, the link renders with no label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControllitCancelUpgrade() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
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
        /// Creates the Literal holding the heading text of the first detail box, which contains the
        /// partial parameter map upload and the five file slots.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitleUploadParameterPartialMap() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitleUploadParameterPartialMap = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitleUploadParameterPartialMap";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first of five instances of the same upload user control. Each instance has
        /// its own field and ID, so nothing on this page makes them share state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadParameterPartialMap() {
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadParameterPartialMap = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadParameterPartialMap";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the message control placed directly below the partial map upload, inside the
        /// same table, giving that box its own feedback area apart from GeneralMessage1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_generalmessage_ascx @__BuildControlGeneralMessageForParametersMaps() {
            ASP.uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessageForParametersMaps = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessageForParametersMaps";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal rendered as the first content of the first computerUpgradeSlotTable
        /// table, ahead of the five slot controls, so its Text must be markup that is valid inside
        /// a table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControllitParameterMapFileSlotTableHeader() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litParameterMapFileSlotTableHeader = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litParameterMapFileSlotTableHeader";
            return @__ctrl;
        }
        
        /// <summary>
        /// Slots 0 to 4 come from five builders that differ only in the field and the ID. A sixth
        /// slot would need a new base-class field, a new builder and a new call in
        /// __BuildControlContent3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_parametermapfileslot_ascx @__BuildControlparameterMapFileSlot_0() {
            ASP.uc_parametermapfileslot_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_parametermapfileslot_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_parametermapfileslot_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_parametermapfileslot_ascx();
            }
            this.parameterMapFileSlot_0 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "parameterMapFileSlot_0";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second slot, rendered after slot 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_parametermapfileslot_ascx @__BuildControlparameterMapFileSlot_1() {
            ASP.uc_parametermapfileslot_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_parametermapfileslot_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_parametermapfileslot_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_parametermapfileslot_ascx();
            }
            this.parameterMapFileSlot_1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "parameterMapFileSlot_1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third slot, rendered after slot 1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_parametermapfileslot_ascx @__BuildControlparameterMapFileSlot_2() {
            ASP.uc_parametermapfileslot_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_parametermapfileslot_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_parametermapfileslot_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_parametermapfileslot_ascx();
            }
            this.parameterMapFileSlot_2 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "parameterMapFileSlot_2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth slot, rendered after slot 2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_parametermapfileslot_ascx @__BuildControlparameterMapFileSlot_3() {
            ASP.uc_parametermapfileslot_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_parametermapfileslot_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_parametermapfileslot_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_parametermapfileslot_ascx();
            }
            this.parameterMapFileSlot_3 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "parameterMapFileSlot_3";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fifth and last slot, which closes the first slot table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_parametermapfileslot_ascx @__BuildControlparameterMapFileSlot_4() {
            ASP.uc_parametermapfileslot_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_parametermapfileslot_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_parametermapfileslot_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_parametermapfileslot_ascx();
            }
            this.parameterMapFileSlot_4 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "parameterMapFileSlot_4";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal holding the heading text of the second detail box, the layout
        /// upload.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitleUploadLayout() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.literalBoxTitleUploadLayout = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitleUploadLayout";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second upload control instance, the only upload control in the layout box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadLayout() {
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadLayout = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadLayout";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal that fills the layout box's slot table. This box has no slot
        /// controls, so every row comes from this Literal's Text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControllitLayout() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litLayout = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLayout";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal holding the heading text of the third detail box, which contains
        /// three upload controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlliteralBoxTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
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
        /// Creates the first of the three upload controls in the third box; the scheduled actions
        /// and alarm categories uploads follow it in the same table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadGenericSettings() {
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadGenericSettings = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadGenericSettings";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second upload control in the third box, placed between the generic settings
        /// and alarm categories uploads.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadScheduledActionsFile() {
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadScheduledActionsFile = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadScheduledActionsFile";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the last upload control in the third box, which closes its upload table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_upload_uploadfilecontrol_ascx @__BuildControluploadAlarmCategories() {
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_upload_uploadfilecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_upload_uploadfilecontrol_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_upload_uploadfilecontrol_ascx();
            }
            this.uploadAlarmCategories = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "uploadAlarmCategories";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Literal that supplies the only content of the third box's slot table, as
        /// litLayout does for the layout box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControllitScheduledActionsFile() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litScheduledActionsFile = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litScheduledActionsFile";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea, the main body, in render order: an inline script, the
        /// javaScriptPlaceHolder Literal, two message controls, a hidden progress box with a cancel
        /// link, then a box div holding three detail blocks for the partial map, layout and generic
        /// settings uploads. Each builder is called exactly where its control sits in the markup,
        /// so moving a call moves the control in the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // When the DOM is ready, each span with class spanLinkClass whose innerHTML is empty
            // hides its enclosing table row. For example, a row whose link span renders nothing
            // disappears. The script needs window.addEvent and document.getElements to exist when
            // it runs.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //" +
                        "<![CDATA[\"\r\n        window.addEvent(\'domready\',function() {\r\n\r\n  " +
                        "          document.getElements(\'span.spanLinkClass\').each(function(spn" +
                        ") {\r\n                if (spn.innerHTML.length < 1) {\r\n                   " +
                        " var myTr = spn.getParent().getParent(\'tr\');\r\n                    myTr.s" +
                        "etStyle(\'display\', \'none\');\r\n                }\r\n            });\r\n\r\n      " +
                        "  });\r\n        //]]>\r\n    </script>\r\n\r\n    "));
            // Placed after the inline script, so any script text this Literal carries follows that
            // domready handler in the page.
            System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControljavaScriptPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The two message controls sit above the progress box, outside the box div, so their
            // messages show even while the upload boxes are on screen.
            ASP.uc_generalmessage_ascx @__ctrl2 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_generalmessage_ascx @__ctrl3 = this.@__BuildControlGeneralMessageRestartNeeded();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The fileLoader div starts with display set to none, and nothing in this markup shows
            // it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <!-- ### WAIT-UPLOADING ### -->\r\n    <div id=\"fileLoader\" clas" +
                        "s=\"generalmessage updateprogress\" style=\"display: none;\">\r\n        <p>\r\n  " +
                        "          <img src=\"/media/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n    " +
                        "        "));
            System.Web.UI.WebControls.Literal @__ctrl4 = this.@__BuildControllitLoadingInProgress();
            @__parser.AddParsedSubObject(@__ctrl4);
            // The cancel link goes back to this same page with Cancel=1 in the query string. It is
            // a plain GET navigation, not a postback, so no form data or view state is sent.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </p>\r\n        <table>\r\n              <tr>\r\n                <td " +
                        "id=\"tdCancel\" colspan=\"4\">\r\n                    <a href=\"ComputerUpgrade_" +
                        "Plant.aspx?Cancel=1\" style=\"margin: 10px 5px 2px 3px; padding: 5px 10px; wi" +
                        "dth: 100px; border-top: 1px solid #cccccc; border-bottom: 1px solid black;" +
                        " border-left: 1px solid #cccccc; border-right: 1px solid black; background" +
                        ": #FCFCFC; text-align: center; text-decoration: none; font: normal 12px Ver" +
                        "dana; font-weight: bold; color: red;\">\r\n                        "));
            System.Web.UI.WebControls.Literal @__ctrl5 = this.@__BuildControllitCancelUpgrade();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </a>\r\n                </td>\r\n              </tr>\r\n" +
                        "        </table>\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=" +
                        "\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDe" +
                        "tail\">\r\n                       \r\n                        <blockquote cl" +
                        "ass=\"detail\">\r\n                             <h5>\r\n                  " +
                        "                "));
            // The first detail box starts here: its h5 heading comes from this Literal, followed
            // by a table holding the upload control and its message control.
            System.Web.UI.WebControls.Literal @__ctrl6 = this.@__BuildControlliteralBoxTitleUploadParameterPartialMap();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n                             </h5>\r\n                            <table> " +
                        "\r\n                                "));
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl7 = this.@__BuildControluploadParameterPartialMap();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_generalmessage_ascx @__ctrl8 = this.@__BuildControlGeneralMessageForParametersMaps();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Closes the upload table and opens the computerUpgradeSlotTable table that holds the
            // header Literal and the five slots.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>  \r\n                            <table class" +
                        "=\"computerUpgradeSlotTable\">\r\n                                "));
            System.Web.UI.WebControls.Literal @__ctrl9 = this.@__BuildControllitParameterMapFileSlotTableHeader();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            // The slots are added in numeric order, 0 to 4, so their row order on the page matches
            // their numbers.
            ASP.uc_parametermapfileslot_ascx @__ctrl10 = this.@__BuildControlparameterMapFileSlot_0();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_parametermapfileslot_ascx @__ctrl11 = this.@__BuildControlparameterMapFileSlot_1();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_parametermapfileslot_ascx @__ctrl12 = this.@__BuildControlparameterMapFileSlot_2();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_parametermapfileslot_ascx @__ctrl13 = this.@__BuildControlparameterMapFileSlot_3();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_parametermapfileslot_ascx @__ctrl14 = this.@__BuildControlparameterMapFileSlot_4();
            @__parser.AddParsedSubObject(@__ctrl14);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>\r\n                        </blockquote>\r" +
                        "\n\r\n                        <blockquote class=\"detail\">\r\n                 " +
                        "            <h5>\r\n                                    "));
            // The second detail box uses the same pattern of heading, upload table and slot table,
            // but its slot table is filled by litLayout alone.
            System.Web.UI.WebControls.Literal @__ctrl15 = this.@__BuildControlliteralBoxTitleUploadLayout();
            @__parser.AddParsedSubObject(@__ctrl15);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                             </h5>\r\n                            <table>\r\n  " +
                        "                              "));
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl16 = this.@__BuildControluploadLayout();
            @__parser.AddParsedSubObject(@__ctrl16);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>\r\n                            <table cla" +
                        "ss=\"computerUpgradeSlotTable\">\r\n                                "));
            System.Web.UI.WebControls.Literal @__ctrl17 = this.@__BuildControllitLayout();
            @__parser.AddParsedSubObject(@__ctrl17);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>\r\n                        </blockquote>\r" +
                        "\n\r\n                        <blockquote class=\"detail\">\r\n                    " +
                        "        <h5>\r\n                                "));
            // The third detail box puts three upload controls in one table, then a slot table
            // filled by litScheduledActionsFile.
            System.Web.UI.WebControls.Literal @__ctrl18 = this.@__BuildControlliteralBoxTitle();
            @__parser.AddParsedSubObject(@__ctrl18);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </h5>\r\n                            <table> \r" +
                        "\n                                "));
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl19 = this.@__BuildControluploadGenericSettings();
            @__parser.AddParsedSubObject(@__ctrl19);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl20 = this.@__BuildControluploadScheduledActionsFile();
            @__parser.AddParsedSubObject(@__ctrl20);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                "));
            ASP.uc_upload_uploadfilecontrol_ascx @__ctrl21 = this.@__BuildControluploadAlarmCategories();
            @__parser.AddParsedSubObject(@__ctrl21);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>\r\n                            <table cla" +
                        "ss=\"computerUpgradeSlotTable\">\r\n                                "));
            System.Web.UI.WebControls.Literal @__ctrl22 = this.@__BuildControllitScheduledActionsFile();
            @__parser.AddParsedSubObject(@__ctrl22);
            // Closes the third box, the outer table cell and row, the wkaDataEntry table and the
            // box div, matching the tags opened before the first heading.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </table>\r\n                        </blockquote>\r" +
                        "\n\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </d" +
                        "iv>\r\n"));
        }
        
        /// <summary>
        /// Creates the page title user control that the PageTitleArea template places in the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills PageTitleArea with the page title control between whitespace. Content5 feeds
        /// PageTitleArea and Content4 feeds SubtabsArea, so the builder numbers do not follow the
        /// registration order below.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the subtab menu user control that the SubtabsArea template places in the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private ASP.uc_subtabmenucomputerupgrade_ascx @__BuildControlSubtabComputerUpgrade1() {
            ASP.uc_subtabmenucomputerupgrade_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.uc_subtabmenucomputerupgrade_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_subtabmenucomputerupgrade_ascx))));
            }
            else {
                @__ctrl = new ASP.uc_subtabmenucomputerupgrade_ascx();
            }
            this.SubtabComputerUpgrade1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabComputerUpgrade1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills SubtabsArea with the subtab menu control between whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.uc_subtabmenucomputerupgrade_ascx @__ctrl1 = this.@__BuildControlSubtabComputerUpgrade1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Sets the master page and page options, then registers one template per content
        /// placeholder. The templates are only stored here; they run when the master page creates
        /// its placeholders, and only then do the content controls and their base-class fields get
        /// values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.computer_computerupgrade_plant_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Set during framework initialization, before any page event runs. Code may still
            // replace the master page up to PreInit, but not later.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Turns off event validation for postbacks to this page, so posted event arguments are
            // not checked against those registered when the page rendered.
            @__ctrl.EnableEventValidation = false;
            // Runs at the start of the build, so a culture set by an InitializeCulture override is
            // in place before the page's events run.
            this.InitializeCulture();
            // Each name must match a ContentPlaceHolder ID in WorkingArea.master. If a name has no
            // matching placeholder, the runtime throws when it builds the master page.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScriptArea1));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlCss1));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent4));
            // On a page with a master page, only whitespace may sit outside the content templates,
            // and these literals are that whitespace.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs in a fixed order: the base initialization first, then the control tree, then the
        /// file dependencies, then input validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Every instance attaches the same static list built by the first constructor, so the
            // runtime can link this page to the thirteen files.
            this.AddWrappedFileDependencies(ASP.computer_computerupgrade_plant_aspx.@__fileDependencies);
            // Turns on request validation, so form, query string and cookie values are checked
            // when they are first read. Input judged potentially dangerous raises
            // HttpRequestValidationException at that point.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type. The page framework uses it when it computes
        /// view state, so the value must stay the same across requests.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1676473791;
        }
        
        /// <summary>
        /// Passes the request to the base page lifecycle unchanged, so everything in
        /// FrameworkInitialize and the base class runs through this entry point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
