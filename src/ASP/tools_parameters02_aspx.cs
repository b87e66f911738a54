/*
 * Builds the control tree for the Parameters02 tools page and registers it as an HTTP handler. The
 * page uses a master layout, and the markup for seven named content areas is handed to it as
 * template callbacks. Each callback creates the page's controls, stores each one in its inherited
 * field, and wires its events to handlers in the base class. The page also adds client script that
 * packs the selected parameters and device into a URI-encoded JSON query string and opens a popup.
 * Construction fills a shared file-dependency list once, and FrameworkInitialize then builds the
 * tree and attaches those dependencies.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.WebPages.Deployment;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Concrete page type served for the Parameters02 page. It adds markup, control construction
    /// and wiring to the inherited page class. IRequiresSessionState gives each request read/write
    /// access to session state. Most control fields assigned here, such as the toolbar, drop-down
    /// and buttons, are declared in the base class. Only popupGenericFrame1 and uplPanel are
    /// declared here.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class tools_parameters02_aspx : Dalvato.Go.Presentation.Web.Tools.Parameters02, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the popup-frame builder when the TopForm area is instantiated. It stays null
        /// until the master page runs that template.
        /// </summary>
        protected uc_popupgenericframe_ascx popupGenericFrame1;
        
        /// <summary>
        /// Upload and map-file panel, set by its builder inside the FilterArea template. Its
        /// children are added in markup order, so the rendered layout follows that order.
        /// </summary>
        protected System.Web.UI.WebControls.Panel uplPanel;

        /// <summary>
        /// Static, so it is shared by every instance in the application domain. It stays false only
        /// until the first constructor has built the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances. It is built once in the constructor and
        /// added to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the virtual path on every instance, but builds the shared dependency list only for
        /// the first instance created.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tools_parameters02_aspx() {
            string[] dependencies;
            // Fixed app-relative path of this page's markup. It is set on each instance, before
            // FrameworkInitialize, which relies on it.
            this.AppRelativeVirtualPath = "~/Tools/Parameters02.aspx";
            // Later instances skip this block and reuse the stored dependency object.
            if ((tools_parameters02_aspx.@__initialized == false)) {
                // The eleven entries cover the page itself, the master layout and nine user
                // controls. If any of these files changes, the page is invalidated. A control
                // added to the markup needs a new entry and a larger array.
                dependencies = new string[11];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupGenericFrame.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/PopupFilterSubsidiary.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/UC/PopupFilterAdaptive.ascx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/Tools/Parameters02.aspx";
                dependencies[10] = "~/UC/MenuGeneral.ascx";
                // Wraps the virtual paths into the form that AddWrappedFileDependencies accepts
                // later.
                tools_parameters02_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so a later instance never reads a null
                // dependency object.
                tools_parameters02_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object. The cast throws if the application
        /// instance is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Template for the CssArea placeholder. It makes inner divs of modal popups fill 100% of
        /// their container's height.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlcssContent(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">  \r\n        .modalPopup .inner_div {\r\n            height" +
                            ": 100%;\r\n        }\r\n    </style>\r\n"));
        }

        /// <summary>
        /// Template for ScriptArea. It loads three scripts and two stylesheets, and on domready
        /// hooks the first a.watWriteparamsMulti link. Setting onclick to return false stops the
        /// link from navigating, so only the popup opens. The click handler reads the selected and
        /// viable labels from window.parameters, and takes the device from the first selected value
        /// of ddlSelectedDevice. With 5 of 5 labels selected it sends all=true, labels=[] and
        /// count=5. With 2 of 5 it sends all=false, the 2 labels and count=2. The JSON is
        /// URI-encoded into the data query parameter of a 900×600 popup. closePopup hides the
        /// container and empties iframeContainer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/param" +
                            "etertable.js\"></script>\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript" +
                            "\" src=\"/script/js/adaptiveFilter.js\"></script>\r\n\r\n    <script language=\"JavaScrip" +
                            "t\" type=\"text/JavaScript\" src=\"/script/js/subsidiaryFilter.js\"></script>\r\n\r\n    <scri" +
                            "pt language=\"JavaScript\" type=\"text/JavaScript\">\r\n\r\n        window.addEvent(\'domrea" +
                            "dy\', function () {\r\n\r\n            var _linkButtonParameters02Popup = $$(\'a.watWritepar" +
                            "amsMulti\')[0];\r\n\r\n            if (_linkButtonParameters02Popup) {\r\n                _linkBu" +
                            "ttonParameters02Popup.addEvent(\'click\', onParameters02Popup);\r\n                _link" +
                            "ButtonParameters02Popup.onclick = function () { return false; };\r\n            }\r\n\r\n     " +
                            "       function onParameters02Popup() {\r\n                var list = window.parameters" +
                            ".getSelectedLabels();\r\n                var deviceId = $(\'ddlSelectedDevice\').getSelecte" +
                            "d().get(\"value\")[0];\r\n                var allParameters = list.selected.length === list." +
                            "viable.length;\r\n\r\n                var data = new Object();\r\n                data.device =" +
                            " deviceId;\r\n                data.all = allParameters;\r\n                data.labels = allPar" +
                            "ameters ? [] : list.selected;\r\n                data.count = list.selected.length;\r\n\r\n     " +
                            "           var json = JSON.encode(data);\r\n                var uriEncoded = encodeURICom" +
                            "ponent(json);\r\n                networkExt.genericPopup.openPopup(\"Parameters02Popup.aspx" +
                            "?data=\" + uriEncoded, 900, 600);\r\n            }\r\n        });\r\n\r\n        function closePo" +
                            "pup() {\r\n            $(\'modalPopUpContainerGenericFrame\').style.display = \'none\';\r\n     " +
                            "       document.getElementById(\'iframeContainer\').innerHTML = \'\';\r\n        }\r\n\r\n    </sc" +
                            "ript>\r\n\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/modalpopup.css\" />\r\n " +
                            "   <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/adaptiveFilter.css\" />\r\n"));
        }

        /// <summary>
        /// Creates the adaptive filter user control for TopForm. Like every builder here, it uses
        /// the runtime's WebObjectActivator when one is registered, so controls can come from a
        /// service provider. Without one, it creates the control directly.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_popupfilteradaptive_ascx @__BuildControladaptiveFilter() {
            uc_popupfilteradaptive_ascx @__ctrl;
            // The activator is checked on every call, so registering one at startup changes how
            // all later controls are built.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_popupfilteradaptive_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_popupfilteradaptive_ascx))));
            }
            else {
                @__ctrl = new uc_popupfilteradaptive_ascx();
            }
            // Stored in the inherited field before initialization, so base-class code can reach
            // the control as soon as the template has run.
            this.adaptiveFilter = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // The ID is set after InitializeAsUserControl binds the control to the page. With
            // static client IDs it is also the rendered element id.
            @__ctrl.ID = "adaptiveFilter";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the subsidiary filter user control for TopForm, placed right after the adaptive
        /// filter.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_popupfiltersubsidiary_ascx @__BuildControlsubsidiaryFilter() {
            uc_popupfiltersubsidiary_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_popupfiltersubsidiary_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_popupfiltersubsidiary_ascx))));
            }
            else {
                @__ctrl = new uc_popupfiltersubsidiary_ascx();
            }
            // Inherited field. It stays null until the TopForm template is instantiated.
            this.subsidiaryFilter = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "subsidiaryFilter";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the generic popup frame. The script's closePopup hides this popup's container
        /// and clears its iframe container.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_popupgenericframe_ascx @__BuildControlpopupGenericFrame1() {
            uc_popupgenericframe_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_popupgenericframe_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_popupgenericframe_ascx))));
            }
            else {
                @__ctrl = new uc_popupgenericframe_ascx();
            }
            // Assigns the field declared in this class, unlike most builders here, which assign
            // inherited fields.
            this.popupGenericFrame1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "popupGenericFrame1";
            return @__ctrl;
        }
        
        /// <summary>
        /// TopForm template. It adds the two filter popups and the generic frame in that order,
        /// then static markup for a wait overlay with a spinner. Whitespace literals keep the
        /// rendered spacing of the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // Alias used for the remaining additions. Every child goes to the same container
            // passed in by the master page.
            global::System.Web.UI.Control __ctrl1 = @__ctrl;
            uc_popupfilteradaptive_ascx @__ctrl2 = @__BuildControladaptiveFilter();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_popupfiltersubsidiary_ascx @__ctrl3 = @__BuildControlsubsidiaryFilter();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The popup frame is added before the wait overlay, so the overlay comes after it in
            // document order.
            uc_popupgenericframe_ascx @__ctrl4 = @__BuildControlpopupGenericFrame1();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div class=\"modalPopup\" id=\"modalPopUpContainerWait\">\r\n        <div class=" +
                            "\"overlay-decorator\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n        <div class" +
                            "=\"overlay-wrap overlay-wrap-opacity\">\r\n            <div id=\"loading-bar-spinner\" " +
                            "class=\"spinner\">\r\n                <div class=\"spinner-icon\"></div>\r\n            </di" +
                            "v>\r\n        </div>\r\n    </div>\r\n"));
        }

        /// <summary>
        /// Creates the toolbar for ToolbarArea and sets which of its command groups are shown.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_toolbar_ascx @__BuildControlToolBar1() {
            uc_toolbar_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new uc_toolbar_ascx();
            }
            this.ToolBar1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            // Only back, print and the multi-parameter commands are enabled. The single-parameter,
            // selection, grid-filter and execute groups are hidden.
            @__ctrl.BackVisible = true;
            @__ctrl.PrintVisible = true;
            @__ctrl.ParametersCommandsVisible = false;
            // With this group visible the toolbar can render the multi-parameter command, while
            // the single-parameter group stays off.
            @__ctrl.ParametersCommandsMultiVisible = true;
            @__ctrl.SelectionCommandsVisible = false;
            @__ctrl.GridFilterVisible = false;
            @__ctrl.ExecuteCommandsVisible = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// ToolbarArea template. It holds only the toolbar, surrounded by whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.Control __ctrl1 = @__ctrl;
            uc_toolbar_ascx @__ctrl2 = @__BuildControlToolBar1();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Literal placed before the device drop-down in FilterArea. Its text is left empty here
        /// and can be set from the inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitFilterPreDevice() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litFilterPreDevice = @__ctrl;
            // TemplateControl ties the control to this page, the object that owns the markup and
            // handler methods.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litFilterPreDevice";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the device selector. The popup script reads its first selected value, and a
        /// change of selection posts back to the base-class handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlddlSelectedDevice() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.ddlSelectedDevice = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Applies any stylesheet theme skin that matches the control before its own properties
            // are set, so the explicit settings below take precedence.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "ddlSelectedDevice";
            // The page sets ViewStateMode to Disabled, so this explicit Enabled is what keeps the
            // drop-down's items and selection across postbacks.
            @__ctrl.EnableViewState = true;
            @__ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Enabled;
            @__ctrl.Visible = true;
            // A selection change submits the form immediately, so SelectedIndexChanged runs on
            // that same request.
            @__ctrl.AutoPostBack = true;
            // Removing before adding leaves exactly one subscription even if the builder runs
            // twice on the same instance. Delegates compare equal by target and method, and
            // removing an absent one does nothing.
            @__ctrl.SelectedIndexChanged -= new System.EventHandler(this.deviceList_SelectedIndexChanged);
            @__ctrl.SelectedIndexChanged += new System.EventHandler(this.deviceList_SelectedIndexChanged);
            return @__ctrl;
        }
        
        /// <summary>
        /// Literal between the device table and the execute-button table. Its content is assigned
        /// through the inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitFilterCommands() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litFilterCommands = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litFilterCommands";
            return @__ctrl;
        }
        
        /// <summary>
        /// Execute button for FilterArea. A click posts back to btnExecuteCommand_Click in the base
        /// class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnExecuteCommand() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnExecuteCommand = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "btnExecuteCommand";
            @__ctrl.Visible = true;
            // Same remove-then-add pattern, so the click handler runs once per postback.
            @__ctrl.Click -= new System.EventHandler(this.btnExecuteCommand_Click);
            @__ctrl.Click += new System.EventHandler(this.btnExecuteCommand_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Title text inside the upload panel's h6 heading. It is built with only an ID, and its
        /// text comes from the inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitUploadTitle() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litUploadTitle = @__ctrl;
            @__ctrl.ID = "litUploadTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Save button in the upload panel, wired to btnSaveData_ButtonClick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnSaveData() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnSaveData = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "btnSaveData";
            @__ctrl.Visible = true;
            @__ctrl.Click -= new System.EventHandler(this.btnSaveData_ButtonClick);
            @__ctrl.Click += new System.EventHandler(this.btnSaveData_ButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Caption for the file picker in the upload panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelLoadMapFile() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelLoadMapFile = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "labelLoadMapFile";
            // Renders as a label for fuParameters. Because client IDs are static, the for
            // attribute matches the file input's id, and clicking the caption focuses or opens the
            // picker.
            @__ctrl.AssociatedControlID = "fuParameters";
            @__ctrl.Visible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// File input for a parameter file. The posted file is read from the inherited fuParameters
        /// field on postback.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlfuParameters() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.FileUpload)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.FileUpload();
            }
            this.fuParameters = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "fuParameters";
            return @__ctrl;
        }
        
        /// <summary>
        /// Load button wired to btnLoadData_ButtonClick. It is rendered in the form but hidden.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnLoadData() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnLoadData = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            // The inline display:none attribute set next keeps the button out of view while it
            // still renders and can submit the form.
            @__ctrl.ID = "btnLoadData";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            @__ctrl.Click -= new System.EventHandler(this.btnLoadData_ButtonClick);
            @__ctrl.Click += new System.EventHandler(this.btnLoadData_ButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Write-map button. It uses the Command event, so its handler receives a CommandEventArgs
        /// carrying the button's command name and argument.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnWriteMap() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnWriteMap = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "btnWriteMap";
            @__ctrl.Visible = true;
            // Same remove-then-add pattern as the Click wiring, but on the Command event.
            @__ctrl.Command -= new System.Web.UI.WebControls.CommandEventHandler(this.btnWriteMap_ButtonClick);
            @__ctrl.Command += new System.Web.UI.WebControls.CommandEventHandler(this.btnWriteMap_ButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Close-file button in the map-file table, wired to btnCloseFile_ButtonClick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnCloseFile() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnCloseFile = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "btnCloseFile";
            @__ctrl.Visible = true;
            @__ctrl.Click -= new System.EventHandler(this.btnCloseFile_ButtonClick);
            @__ctrl.Click += new System.EventHandler(this.btnCloseFile_ButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the upload panel. It holds two tables: save, caption, file input and hidden load
        /// button; then write-map and close-file.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControluplPanel() {
            System.Web.UI.WebControls.Panel @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Panel)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Panel();
            }
            this.uplPanel = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "uplPanel";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <h6>\r\n            "));
            // Typed alias for the panel. Every later child is appended to it in markup order.
            System.Web.UI.WebControls.Panel __ctrl1 = @__ctrl;
            System.Web.UI.WebControls.Literal @__ctrl2 = this.@__BuildControllitUploadTitle();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </h6>\r\n        <table class=\"selectors map-section\">\r\n            <tr>\r\n    " +
                            "            <td style=\"padding-bottom: 20px\">\r\n                    "));
            // The save button has its own row, padded 20px below, above the file input row.
            System.Web.UI.WebControls.Button @__ctrl3 = this.@__BuildControlbtnSaveData();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td cl" +
                            "ass=\"inputfile\">\r\n                    "));
            // The caption comes before the file input, matching its AssociatedControlID.
            System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControllabelLoadMapFile();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            // The file input shares the inputfile cell with the caption and the hidden load
            // button.
            System.Web.UI.WebControls.FileUpload @__ctrl5 = this.@__BuildControlfuParameters();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl5);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            // The hidden load button closes the first table. The map-file table follows.
            System.Web.UI.WebControls.Button @__ctrl6 = this.@__BuildControlbtnLoadData();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl6);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table clas" +
                            "s=\"selectors map-file-section\">\r\n            <tr>\r\n                <td style=\"pad" +
                            "ding-bottom: 5px\">\r\n                    "));
            // The write-map button opens the second table, with 5px padding below it.
            System.Web.UI.WebControls.Button @__ctrl7 = this.@__BuildControlbtnWriteMap();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl7);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n " +
                            "                   "));
            // The close-file button sits in the last row of the second table.
            System.Web.UI.WebControls.Button @__ctrl8 = this.@__BuildControlbtnCloseFile();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl8);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    "));
            // The caller appends the finished panel to FilterArea.
            return @__ctrl;
        }

        /// <summary>
        /// Literal that closes FilterArea, after the upload panel. It is filled through the
        /// inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitFilterPostDevice() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litFilterPostDevice = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litFilterPostDevice";
            return @__ctrl;
        }
        
        /// <summary>
        /// FilterArea template. It lays out the pre-device literal, device table, command literal,
        /// execute table, upload panel and post-device literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.Control __ctrl1 = @__ctrl;
            System.Web.UI.WebControls.Literal @__ctrl2 = @__BuildControllitFilterPreDevice();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <table class=\"selectors\">\r\n        <tr>\r\n            <td>\r\n              " +
                            "  "));
            // The drop-down sits alone in a selectors table. Its rendered id is ddlSelectedDevice,
            // which the script looks up.
            System.Web.UI.WebControls.DropDownList @__ctrl3 = @__BuildControlddlSelectedDevice();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    "));
            System.Web.UI.WebControls.Literal @__ctrl4 = @__BuildControllitFilterCommands();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <table class=\"selectors\">\r\n        <tr>\r\n            <td>\r\n            " +
                            "    "));
            // The execute button also has its own selectors table, after the command literal.
            System.Web.UI.WebControls.Button @__ctrl5 = @__BuildControlbtnExecuteCommand();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl5);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    "));
            // The whole upload panel goes here, between the execute table and the closing literal.
            System.Web.UI.WebControls.Panel @__ctrl6 = @__BuildControluplPanel();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl6);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // Last child of FilterArea, followed only by a line break.
            System.Web.UI.WebControls.Literal @__ctrl7 = @__BuildControllitFilterPostDevice();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl7);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Message user control at the top of ContentArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // ExtraCssClass is set through IAttributeAccessor, so it goes in as a string attribute
            // rather than a typed property.
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionstop");
            return @__ctrl;
        }

        /// <summary>
        /// Hidden input holding a device coordinates string. Its value posts back with the form and
        /// is read through the inherited field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhiddenFieldDeviceCoordinatesString() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.HiddenField)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.HiddenField))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.HiddenField();
            }
            this.hiddenFieldDeviceCoordinatesString = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hiddenFieldDeviceCoordinatesString";
            return @__ctrl;
        }
        
        /// <summary>
        /// Label rendered with display:none inside the table wrapper, so its text is in the page
        /// but not shown.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelEdit() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelEdit = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            // The lowercase-insensitive Style attribute set next hides the label. Nothing else in
            // this file changes it.
            @__ctrl.ID = "labelEdit";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "display: none");
            return @__ctrl;
        }
        
        /// <summary>
        /// Second hidden label, built the same way as labelEdit, placed just before the table
        /// literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllabelSet() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.labelSet = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "labelSet";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "display: none");
            return @__ctrl;
        }
        
        /// <summary>
        /// Literal that holds the parameter table markup. Its text is assigned through the
        /// inherited litTable field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitTable() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.litTable = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litTable";
            return @__ctrl;
        }
        
        /// <summary>
        /// ContentArea template. It adds the message control and the hidden coordinates field, then
        /// a wrapper div with the two hidden labels and the table literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            global::System.Web.UI.Control __ctrl1 = @__ctrl;
            uc_generalmessage_ascx @__ctrl2 = @__BuildControlGeneralMessage1();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));
            // The hidden field sits outside the table wrapper, right after the message control.
            System.Web.UI.WebControls.HiddenField @__ctrl3 = @__BuildControlhiddenFieldDeviceCoordinatesString();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div id=\"pnlWrapperParameters02Table\" class=\"wrpSuperParameterTable\">\r\n        "));
            // This div's id and class come before the labels, so the labels and table render
            // inside it.
            System.Web.UI.WebControls.Label @__ctrl4 = @__BuildControllabelEdit();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl4);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.Label @__ctrl5 = @__BuildControllabelSet();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl5);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            // The table literal is the last child inside the wrapper div, which the following
            // literal closes.
            System.Web.UI.WebControls.Literal @__ctrl6 = @__BuildControllitTable();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl6);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\r\n"));
        }

        /// <summary>
        /// Page title user control, the only control in PageTitleArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private uc_pagetitle_ascx @__BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// PageTitleArea template. It holds the title control with surrounding whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.Control __ctrl1 = @__ctrl;
            uc_pagetitle_ascx @__ctrl2 = @__BuildControlPageTitle1();
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Sets page-wide options, then registers one template callback for each master
        /// placeholder. The master page runs those callbacks later.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(tools_parameters02_aspx @__ctrl) {
            // The master layout replaces the page's own rendering, so only content passed through
            // AddContentTemplate appears.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Static client IDs make each rendered id equal its server ID. The script relies on
            // this to find ddlSelectedDevice and the popup elements.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            @__ctrl.EnableViewState = true;
            // View state is on for the page but off by default for its controls. Only controls
            // that set Enabled, such as the device drop-down, keep it.
            @__ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            // The culture is set before any template is registered, so controls built later see
            // it.
            this.InitializeCulture();
            // Each name must match a placeholder in WorkingArea.master. The callback runs against
            // the placeholder's container.
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlcssContent));
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScript1));
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControltopForm));
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            this.AddContentTemplate("FilterArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            // PageTitleArea is the last of the seven content areas registered.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        /// <summary>
        /// Runs the base initialization, then builds the control tree, then adds the file
        /// dependencies, then sets request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call comes first so the page framework is set up before the tree is built.
            base.FrameworkInitialize();
            // Builds the tree on this instance, so the content templates are registered before the
            // master page is applied.
            this.@__BuildControlTree(this);
            // Adds the shared list built by the first constructor. Every instance therefore
            // carries the same eleven dependencies.
            this.AddWrappedFileDependencies(tools_parameters02_aspx.@__fileDependencies);
            // Set after the tree is built, so it applies to the whole page once its controls
            // exist.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        /// <summary>
        /// Returns a fixed value used as this page type's hash code.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // The constant is the same for every instance and every call.
            return 1135813501;
        }

        /// <summary>
        /// Handles the request by passing it directly to the base page processing. Nothing extra is
        /// done here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
