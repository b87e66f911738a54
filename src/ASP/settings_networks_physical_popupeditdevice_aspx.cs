/*
 * Builds the server control tree for a popup page that edits a device and manages templates, on
 * top of the base page class it extends. The constructor sets the page's virtual path and, on the
 * first construction in the application domain, stores the list of files the page depends on in a
 * static field that later instances reuse. FrameworkInitialize then builds the control tree,
 * attaches those dependencies to the response and turns on request input validation. The tree
 * builder sets the master page and static client IDs, then registers five content templates by
 * placeholder name, each backed by a method that interleaves literal markup with server controls.
 * The control builders assign each new control to a page member of the same name, so the base
 * class code can reach the controls, and attach Click handlers to five of the seven link buttons.
 */
namespace ASP {
    
    
    /// <summary>
    ///settings_networks_physical_popupeditdevice_aspx class.
    ///</summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class settings_networks_physical_popupeditdevice_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Physical_PopupEditDevice, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one value is shared by every instance of this page in the application domain;
        /// the constructor sets it after filling __fileDependencies, and later instances then skip
        /// building the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies in the opaque form that
        /// AddWrappedFileDependencies expects. The constructor writes it once and
        /// FrameworkInitialize reads it for each request, so it must be set before the first
        /// FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_physical_popupeditdevice_aspx() {
            // Stays unassigned unless this is the first construction; it is only read inside the
            // block below.
            string[] dependencies;
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/Settings/Networks_Physical_PopupEditDevice.aspx";
            // The first instance resolves the dependency list and later instances reuse the static
            // result, so the per-request cost is a single flag check.
            if ((global::ASP.settings_networks_physical_popupeditdevice_aspx.@__initialized == false)) {
                // App-relative paths of the master page, this page and each user control it uses.
                // Adding or removing a user control in the markup means changing this list too, or
                // the response will not be tied to the new file.
                dependencies = new string[] {
                        "~/UC/GenericText.ascx",
                        "~/UC/GeneralMessage.ascx",
                        "~/UC/NetworkGridControl.ascx",
                        "~/UC/GenericContainer.ascx",
                        "~/UC/GenericSelect.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/GenericCheckBox.ascx",
                        "~/UC/GenericGrid.ascx",
                        "~/WorkingArea.master",
                        "~/UC/PageTitle.ascx",
                        "~/Settings/Networks_Physical_PopupEditDevice.aspx",
                        "~/UC/WebApiStats.ascx",
                        "~/UC/GenericTextArea.ascx",
                        "~/UC/GenericTextBox.ascx",
                        "~/UC/NetworkFilter.ascx"};
                // Converts the virtual paths once into the wrapped form; FrameworkInitialize
                // passes this same object to AddWrappedFileDependencies on each request.
                global::ASP.settings_networks_physical_popupeditdevice_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set after the field is assigned, so in this order an instance that
                // sees the flag as true also finds the dependencies already stored.
                global::ASP.settings_networks_physical_popupeditdevice_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives typed access to the request's profile. The direct cast throws InvalidCastException
        /// if Context.Profile is not a DefaultProfile, and yields null if the context has no
        /// profile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A cast rather than as, so a profile of another type fails here instead of
                // surfacing later as a null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Exposes the current application object typed as the application's global_asax class, so
        /// page code can call its members without casting.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the application instance is not a global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            // Fills the ScriptArea placeholder (registered in __BuildControlTree). The cast gives
            // AddParsedSubObject, which appends to the container's child controls in call order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 53 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Adds a fixed script tag that loads the popup's client script file.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/popupEd" +
                        "itDevice.js\"></script> \r\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // Fills the CssArea placeholder with one literal; the pattern matches
            // __BuildControlScript1.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 57 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Adds the stylesheet link for the popup.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/popupEditDevice.css\" />\r" +
                        "\n"));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabelWaitMessage() {
            // The wait-message label shown inside the heading of the wait panel in the toolbar.
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // Assigned to the page member before any property is set, so page code holds this
            // exact instance once the tree is built.
            this.LabelWaitMessage = @__ctrl;
            // Ties the control to this page, so template-relative paths and resource lookups
            // resolve against this page.
            @__ctrl.TemplateControl = this;
            // Applies the skin from the page's style sheet theme before the markup properties
            // below. Values set afterwards from the markup therefore override skin values;
            // reversing the order would let the skin win.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 81 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Because the page sets ClientIDMode.Static, this server ID is also the id rendered in
            // the HTML.
            @__ctrl.ID = "LabelWaitMessage";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonApplyValuesToDevice() {
            // Builds the button whose server Click runs LinkButtonApplyValuesToDevice_Click on the
            // page.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member first so the handler and other page code refer to this
            // instance.
            this.LinkButtonApplyValuesToDevice = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Skin first, then the markup values below, so the ID and CssClass set here are the
            // values used.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 83 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonApplyValuesToDevice";
            // The CSS class sets the button's look; the Cancel, Delete and Edit buttons use other
            // watGeneric classes.
            @__ctrl.CssClass = "watGenericSave";
            
            #line 86 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Removing before adding keeps exactly one subscription of the handler. On a newly
            // created control the removal finds nothing and has no effect.
            @__ctrl.Click -= new System.EventHandler(this.LinkButtonApplyValuesToDevice_Click);
            @__ctrl.Click += new System.EventHandler(this.LinkButtonApplyValuesToDevice_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonGotoSaveTemplateMode() {
            // Builds the button that switches to template save mode. No server Click handler is
            // attached here, so clicking it raises no server event from this code.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member so page code can change its visibility or text.
            this.LinkButtonGotoSaveTemplateMode = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 88 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonGotoSaveTemplateMode";
            // Uses the edit style rather than the save style of the buttons next to it.
            @__ctrl.CssClass = "watGenericEdit";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonSaveNewTemplate() {
            // Builds the button that saves a new template; its Click goes to
            // LinkButtonSaveNewTemplate_Click.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Assigned to the page member before the handler is wired, so the handler receives
            // this instance as sender.
            this.LinkButtonSaveNewTemplate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 91 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonSaveNewTemplate";
            // Same save style as the apply and update buttons.
            @__ctrl.CssClass = "watGenericSave";
            
            #line 94 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Removing first keeps a single subscription, the same as for the other buttons.
            @__ctrl.Click -= new System.EventHandler(this.LinkButtonSaveNewTemplate_Click);
            @__ctrl.Click += new System.EventHandler(this.LinkButtonSaveNewTemplate_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonSaveTemplate() {
            // Builds the button that saves an existing template; its Click goes to
            // LinkButtonSaveTemplate_Click.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member for page code.
            this.LinkButtonSaveTemplate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 97 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonSaveTemplate";
            // Save style, shared with the other save buttons.
            @__ctrl.CssClass = "watGenericSave";
            
            #line 100 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Removing first keeps a single subscription of LinkButtonSaveTemplate_Click.
            @__ctrl.Click -= new System.EventHandler(this.LinkButtonSaveTemplate_Click);
            @__ctrl.Click += new System.EventHandler(this.LinkButtonSaveTemplate_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonDeleteTemplate() {
            // Builds the button that deletes a template; its Click goes to
            // LinkButtonDeleteTemplate_Click.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member for page code.
            this.LinkButtonDeleteTemplate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 103 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonDeleteTemplate";
            // Uses the delete style.
            @__ctrl.CssClass = "watGenericDelete";
            
            #line 106 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Removing first keeps a single subscription of LinkButtonDeleteTemplate_Click.
            @__ctrl.Click -= new System.EventHandler(this.LinkButtonDeleteTemplate_Click);
            @__ctrl.Click += new System.EventHandler(this.LinkButtonDeleteTemplate_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlLinkButtonCancel() {
            // Builds the cancel button. No server Click handler is attached here.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member for page code.
            this.LinkButtonCancel = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 110 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "LinkButtonCancel";
            // Uses the undo style.
            @__ctrl.CssClass = "watGenericUndo";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton @__BuildControlilbClose() {
            // Builds the close button of the popup; its Click goes to ilbClose_Click on the page.
            Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Stored in the page member for page code.
            this.ilbClose = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 114 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "ilbClose";
            // Uses the popup close style, unlike the watGeneric classes of the toolbar buttons.
            @__ctrl.CssClass = "watPopupClose";
            
            #line 116 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Removing first keeps a single subscription of ilbClose_Click.
            @__ctrl.Click -= new System.EventHandler(this.ilbClose_Click);
            @__ctrl.Click += new System.EventHandler(this.ilbClose_Click);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // Fills the ToolbarArea placeholder. Literal markup and controls are appended in
            // document order, so the calls must stay in this sequence or the HTML nesting breaks.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 62 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Opens the popup wrapper div, the outer table and the wait panel, ending inside an
            // open h4 that the label below fills.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    <!-- a script in televis.js detects this tag and ignore the separate-pa" +
                        "ge state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding" +
                        ":0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n    <table>\r\n    <tr>\r\n        <" +
                        "td class=\"goprev\"></td>\r\n        <td class=\"dosome\">\r\n           <table id=" +
                        "\"PanelWaitMessage\">\r\n               <tr>\r\n                    <td><img src=\"" +
                        "../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                    <td s" +
                        "tyle=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">"));
            
            #line 84 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Placed between the literal that opens the h4 and the one that closes it, so the wait
            // message renders inside that heading.
            @__parser.AddParsedSubObject(this.@__BuildControlLabelWaitMessage());
            
            #line default
            #line hidden
            // Closes the h4, the wait panel row and its table, then leaves the toolbar cell open
            // for the buttons.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h4></td>\r\n               </tr>\r\n           </table>\r\n           "));
            
            #line 85 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The buttons follow in this order: apply, go to save mode, save new, save, delete,
            // cancel, close; each gets a whitespace literal between it and the next.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonApplyValuesToDevice());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n           "));
            
            #line 89 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Switch-to-save-mode button, with no server handler.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonGotoSaveTemplateMode());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            
            #line 90 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Save-new-template button.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonSaveNewTemplate());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            
            #line 95 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Update-existing-template button.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonSaveTemplate());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            
            #line 96 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Delete-template button.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonDeleteTemplate());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            
            #line 101 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Cancel button, with no server handler.
            @__parser.AddParsedSubObject(this.@__BuildControlLinkButtonCancel());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            
            #line 107 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Close button, last in the toolbar cell.
            @__parser.AddParsedSubObject(this.@__BuildControlilbClose());
            
            #line default
            #line hidden
            // Closes the toolbar cell, adds the right-hand cell, and ends the row and outer table
            // opened in the first literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n"));
            
            #line 124 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Literal @__BuildControlLiteralJsStartupData() {
            // A Literal renders its Text with no surrounding tag, so page code can write raw
            // content here, just before the inline startup script.
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            // Stored in the page member so page code can set its Text during the request.
            this.LiteralJsStartupData = @__ctrl;
            // Unlike the Label and LinkButton builders, no style sheet skin is applied to this
            // control here.
            @__ctrl.TemplateControl = this;
            
            #line 132 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // With static client IDs the literal itself still renders no element, so this ID is
            // only for server-side lookup.
            @__ctrl.ID = "LiteralJsStartupData";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabelForTemplateSelection() {
            // Builds the caption label placed next to the template select list.
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // Stored in the page member so page code can set its text.
            this.LabelForTemplateSelection = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 145 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Server ID, rendered unchanged in the label's span.
            @__ctrl.ID = "LabelForTemplateSelection";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_networkfilter_ascx @__BuildControlNetworkFilter1() {
            // A user control is set up with InitializeAsUserControl, which binds it to the page,
            // instead of the TemplateControl and skin calls used for the plain web controls.
            global::ASP.uc_networkfilter_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_networkfilter_ascx();
            // Assigned to the page member before initialization, so page code holds this instance.
            this.NetworkFilter1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 155 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The ID is set after InitializeAsUserControl, as in the other user control builders.
            @__ctrl.ID = "NetworkFilter1";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            // Builds the message user control shown above the network grid.
            global::ASP.uc_generalmessage_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_generalmessage_ascx();
            this.GeneralMessage1 = @__ctrl;
            // Binds the user control to this page before its properties are set.
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 164 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "GeneralMessage1";
            
            #line 167 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Starts as an informational message; page code can change the type later in the
            // request.
            @__ctrl.Type = Dalvato.Go.Presentation.Web.UC.GeneralMessageType.Info;

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_networkgridcontrol_ascx @__BuildControlNetworksGrid1() {
            // Builds the network grid user control placed in the scrollable content area.
            global::ASP.uc_networkgridcontrol_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_networkgridcontrol_ascx();
            this.NetworksGrid1 = @__ctrl;
            // Binds the grid control to this page.
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 172 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Server ID of the grid control.
            @__ctrl.ID = "NetworksGrid1";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabelForTemplateName() {
            // Builds the caption label for the new template name input.
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // Stored in the page member so page code can set its text.
            this.LabelForTemplateName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 186 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Server ID, rendered unchanged.
            @__ctrl.ID = "LabelForTemplateName";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlTextboxTemplateName() {
            // Builds the server text box for a template name, so the typed value posts back to
            // page code.
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // Stored in the page member so click handlers can read the posted text.
            this.TextboxTemplateName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 189 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // With static client IDs this becomes the rendered id of the input element.
            @__ctrl.ID = "TextboxTemplateName";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabelTemplateToUpdateColumnHeader() {
            // Builds the header label for the column of the table that lists templates to update.
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // Stored in the page member so page code can set the header text.
            this.LabelTemplateToUpdateColumnHeader = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            
            #line 213 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Server ID, rendered unchanged.
            @__ctrl.ID = "LabelTemplateToUpdateColumnHeader";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            // Fills the ContentArea placeholder with the main body of the popup, appended in
            // document order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 130 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Leading whitespace before the startup data literal.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n     "));
            
            #line 131 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The startup data literal comes before the inline script below.
            @__parser.AddParsedSubObject(this.@__BuildControlLiteralJsStartupData());
            
            #line default
            #line hidden
            // Adds an inline script that runs the client grid initializer on domready, a hidden
            // checkbox that holds client state for template save mode, and opens the template
            // selection area up to the caption cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n" +
                        "            window.addEvent(\'domready\', function () {\r\n                netwo" +
                        "rkExt.gridExtEditDevice.initialize();\r\n            });\r\n\r\n       //]]>\r\n     </" +
                        "script>\r\n\r\n    <!-- invisible control only for storing client side ui state --" +
                        ">\r\n    <input type=\"checkbox\" style=\"display:none\" id=\"chkTemplateSaveMode\" />\r" +
                        "\n\r\n    <div id=\"inputAreaTemplateSelection\" class=\"inputArea\">\r\n            " +
                        "<table style=\"display:inline-block\">\r\n            <tr>\r\n                <td s" +
                        "tyle=\"vertical-align:middle\">"));
            
            #line 146 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Caption label inside the first cell of the selection row.
            @__parser.AddParsedSubObject(this.@__BuildControlLabelForTemplateSelection());
            
            #line default
            #line hidden
            // Adds a select element with no options. It is plain markup with no server
            // counterpart, so nothing in this page class fills it; then opens the filter cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                <td>\r\n                    <select id=\"selectTemplate" +
                        "\">\r\n\r\n                    </select>\r\n                </td>\r\n                <" +
                        "td class=\"filter-container\">\r\n                    "));
            
            #line 154 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The network filter user control sits in the filter cell of the selection row.
            @__parser.AddParsedSubObject(this.@__BuildControlNetworkFilter1());
            
            #line default
            #line hidden
            // Closes the selection table and area, then opens the scrollable grid area that holds
            // the message and grid.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n     </div>\r\n\r\n" +
                        "    <div id=\"scrollableContentGrid\" class=\"scrollableContent\">\r\n\r\n        "));
            
            #line 163 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The general message sits above the grid inside the scrollable area.
            @__parser.AddParsedSubObject(this.@__BuildControlGeneralMessage1());
            
            #line default
            #line hidden
            // Whitespace between the message and the grid.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n        "));
            
            #line 171 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Network grid control, the last control in the scrollable area.
            @__parser.AddParsedSubObject(this.@__BuildControlNetworksGrid1());
            
            #line default
            #line hidden
            // Closes the grid area and opens the area and table for entering a new template name,
            // ending inside the caption cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    </div>\r\n\r\n    <div id=\"inputAreaNewTemplateToSaveName\" class=\"inpu" +
                        "tArea\">\r\n        <table id=\"new-config-section\" style=\"display:inline-block;m" +
                        "argin:30px\">\r\n            <tr>\r\n                <td style=\"vertical-align:m" +
                        "iddle\">"));
            
            #line 188 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Caption label for the template name input.
            @__parser.AddParsedSubObject(this.@__BuildControlLabelForTemplateName());
            
            #line default
            #line hidden
            // Closes the caption cell and opens the cell for the text box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                <td>\r\n                    "));
            
            #line 190 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Text box for the new template name.
            @__parser.AddParsedSubObject(this.@__BuildControlTextboxTemplateName());
            
            #line default
            #line hidden
            // Adds a plain clear button with no server handler, closes the name area, and opens
            // the table listing templates to update, ending inside its header cell.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n                <td>\r\n                    <input type=\"button\" i" +
                        "d=\"InputClearTemplateName\" name=\"InputClearTemplateName\"  value=\"\" title=\"Clea" +
                        "r\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    <" +
                        "/div>\r\n\r\n    <div id=\"scrollableContentTemplateToModifySelection\" class=\"scro" +
                        "llableContent\">\r\n        <table cellpadding=\"0\" cellspacing=\"0\" id=\"tableTemplateToUpda" +
                        "teSelection\"> \r\n            <thead>\r\n                <tr>\r\n                 " +
                        "   <th>\r\n                        "));
            
            #line 212 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Header label placed inside the single th of that table.
            @__parser.AddParsedSubObject(this.@__BuildControlLabelTemplateToUpdateColumnHeader());
            
            #line default
            #line hidden
            // Closes the header and adds an empty tbody; no server code here fills it, then closes
            // the table and area.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </th>\r\n                </tr>\r\n            </thead>\r\n         " +
                        "   <tbody id=\"tableTemplateToUpdateSelectionBody\">\r\n                \r\n      " +
                        "      </tbody>\r\n        </table>\r\n    </div>\r\n\r\n"));
            
            #line 227 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            // Builds the page title user control for the PageTitleArea placeholder.
            global::ASP.uc_pagetitle_ascx @__ctrl;
            @__ctrl = new global::ASP.uc_pagetitle_ascx();
            // Stored in the page member so page code can set the title.
            this.PageTitle1 = @__ctrl;
            // Binds the user control to this page before its ID is set.
            @__ctrl.InitializeAsUserControl(this.Page);
            
            #line 231 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.ID = "PageTitle1";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            // Fills the PageTitleArea placeholder with the title control between two whitespace
            // literals.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 228 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line 229 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // The only server control in this placeholder.
            @__parser.AddParsedSubObject(this.@__BuildControlPageTitle1());
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line 231 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///Build a control tree.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.settings_networks_physical_popupeditdevice_aspx @__ctrl) {
            // Sets page-level settings and registers the content templates; FrameworkInitialize
            // calls it once per request on a new page instance.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 3 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Set here, during FrameworkInitialize, so the master page is known before the content
            // templates are instantiated into its placeholders.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            
            #line default
            #line hidden
            
            #line 4 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            // Static client IDs make rendered element ids equal to server IDs, so two controls on
            // the rendered page with the same ID would render duplicate ids.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            
            #line default
            #line hidden
            
            #line 5 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            @__ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            // Runs before the templates are registered, so culture settings are in place before
            // any control is built.
            this.InitializeCulture();
            // Each name must match a placeholder ID in the master page; a template whose name has
            // no match is not placed. The builder method runs when the master instantiates the
            // template, not here.
            this.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlScript1)));
            // CssArea is filled by __BuildControlContent2; the method numbers do not follow
            // placeholder order.
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // ToolbarArea gets the wait panel and the buttons.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            // ContentArea gets the selection area, grid and template name sections.
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            // PageTitleArea gets the page title control.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            // The page's own top-level children are only whitespace literals between the content
            // blocks, since a page with a master keeps its visible content inside the content
            // templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n\r\n"));
            
            #line 231 "M:\Dropbox\Visual Studio 2012 Projects\GO2 6.1.0.0 RC1\eg-go\Dalvato.Go.Web.Frontend\Settings\Networks_Physical_PopupEditDevice.aspx"
            
            #line default
            #line hidden
        }
        
        /// <summary>
        ///FrameworkInitialize method.  This method is called a single time
        ///after the object has been constructed.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then this page's tree is built on top of it.
            base.FrameworkInitialize();
            // Builds this request's control tree on this instance, filling the control members
            // before later page events run.
            this.@__BuildControlTree(this);
            // Relies on the constructor having already stored the shared dependency object; the
            // static field is filled during the first construction.
            this.AddWrappedFileDependencies(settings_networks_physical_popupeditdevice_aspx.@__fileDependencies);
            // Marks the request collections for validation, so reading form, query string or
            // cookie values that contain markup-like input throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        ///GetTypeHashCode method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed value for this page type; the page framework uses it in its view state
            // checks, so changing it makes view state posted by earlier renderings of the page
            // fail those checks.
            return 1088478260;
        }
        
        /// <summary>
        ///ProcessRequest method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request straight to the base page pipeline; this type exposes it through
            // IHttpHandler, and IRequiresSessionState gives the request read and write access to
            // session state.
            base.ProcessRequest(context);
        }
    }
}
