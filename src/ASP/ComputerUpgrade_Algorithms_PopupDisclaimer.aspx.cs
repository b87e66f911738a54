/*
 * Builds the server-side control tree for a popup page that renders through the
 * ~/WorkingArea.master master page. The constructor builds the list of files the page depends on
 * once and stores it in shared static state. FrameworkInitialize then builds the control tree,
 * attaches that stored list and turns on request validation. The tree is six content templates
 * keyed by master placeholder names, each filled by a builder method that mixes literal markup
 * with an accept button, a hidden text box, a close button, a disclaimer literal and a page-title
 * user control. Click handlers come from the inherited base page class, and this class fixes only
 * layout and wiring.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///computer_computerupgrade_algorithms_popupdisclaimer_aspx 的 ASP.NET 应用程序核心代码类。
    ///</summary>
    
    public class computer_computerupgrade_algorithms_popupdisclaimer_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerUpgrade_Algorithms_PopupDisclaimer, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by all instances. Once it is true, later constructor calls skip
        /// rebuilding the dependency list.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by every instance and passed to
        /// AddWrappedFileDependencies in FrameworkInitialize. It stays null until the first
        /// constructor call sets it.
        /// </summary>
        static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public computer_computerupgrade_algorithms_popupdisclaimer_aspx() {
            // Set on every instance, independent of the one-time static initialization below.
            this.AppRelativeVirtualPath = "~/Computer/ComputerUpgrade_Algorithms_PopupDisclaimer.aspx";
            if ((global::ASP.computer_computerupgrade_algorithms_popupdisclaimer_aspx.@__initialized == false)) {
                string[] dependencies;
                // Eight entries: the page itself, the master page and six user controls, so the
                // framework can track changes to any of them as dependencies of this page.
                dependencies = new string[8];
                dependencies[0] = "~/Computer/ComputerUpgrade_Algorithms_PopupDisclaimer.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/GeneralMessage.ascx";
                dependencies[7] = "~/UC/ParameterMapFileSlot.ascx";
                global::ASP.computer_computerupgrade_algorithms_popupdisclaimer_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the wrapped list is stored, so the flag never reads true on this
                // thread while the field is still unset.
                global::ASP.computer_computerupgrade_algorithms_popupdisclaimer_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException if
        /// Context.Profile is some other profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the application instance. The cast throws if the application object is not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlLinkButtonAccept() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            // Uses the runtime's object activator when one is registered, so a container can
            // supply the control. Otherwise the control is constructed directly. Every builder
            // below follows this pattern.
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                    @__ctrl = ((System.Web.UI.WebControls.LinkButton)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.LinkButton))));
            }
            else {
                    @__ctrl = new System.Web.UI.WebControls.LinkButton();
            }
            // The field is assigned before configuration, so code in the base page works with this
            // same instance.
            this.@LinkButtonAccept = @__ctrl;
            @__ctrl.TemplateControl = this;
            // Skins are applied before ID and CssClass are set, so those explicit values override
            // any skin setting.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkButtonAccept";
            @__ctrl.CssClass = "watGenericSave";
            // Removing before adding leaves a single subscription of LinkButtonAccept_Click even
            // if this builder runs again for the same page.
            @__ctrl.Click -= new System.EventHandler(this.LinkButtonAccept_Click);
            @__ctrl.Click += new System.EventHandler(this.LinkButtonAccept_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlhiddenFileName() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                    @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                    @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.@hiddenFileName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // Hidden with an inline display:none style rather than Visible=false, so the box still
            // renders and posts its value back while staying out of sight.
            @__ctrl.ID = "hiddenFileName";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlilbClose() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                    @__ctrl = ((System.Web.UI.WebControls.LinkButton)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.LinkButton))));
            }
            else {
                    @__ctrl = new System.Web.UI.WebControls.LinkButton();
            }
            this.@ilbClose = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbClose";
            @__ctrl.CssClass = "watPopupClose";
            // Same remove-then-add pattern as the accept button, so ilbClose_Click is attached
            // once.
            @__ctrl.Click -= new System.EventHandler(this.ilbClose_Click);
            @__ctrl.Click += new System.EventHandler(this.ilbClose_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ToolbarArea with table markup wrapped around three controls: the accept button,
        /// the hidden file-name box and the close button, added in that order inside the dosome
        /// cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     \r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n       <table>\r\n    <tr>\r\n        <td class=\"goprev\"></td>\r\n        <td class=\"dosome\"> \r\n           "));
            global::System.Web.UI.WebControls.LinkButton @__ctrl1 = this.@__BuildControlLinkButtonAccept();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n            "));
            global::System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControlhiddenFileName();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           "));
            global::System.Web.UI.WebControls.LinkButton @__ctrl3 = this.@__BuildControlilbClose();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n"));
        }
        
        /// <summary>
        /// Fills CssArea with an inline style block that strips margin and padding from
        /// #workingArea and floats the watPopupClose link to the right of the toolbar cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n     <style>\r\n\r\n        #workingArea {\r\n            margin: 0;\r\n            padding: 0;\r\n        }\r\n\r\n        \r\n        .dosome a.watPopupClose {\r\n            float: right;\r\n        }\r\n\r\n    </style>\r\n"));
        }
        
        /// <summary>
        /// TopForm receives only whitespace, which still replaces any default content the master
        /// holds in that placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControltopForm(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n"));
        }
        
        /// <summary>
        /// No Text is assigned in this class. Whatever the disclaimer shows must be written to
        /// labelDisclaimerText by the base page, and it renders empty otherwise.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllabelDisclaimerText() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                    @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                    @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            this.@labelDisclaimerText = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "labelDisclaimerText";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea with an empty domready script, then a white panel fixed at 468px high
        /// whose paragraph wraps the disclaimer literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\"\r\n        window.addEvent('domready',function() { });\r\n        //]]>\r\n    </script>\r\n    <div style=\"font-size: large; line-height: initial; background: white; height: 468px; padding: 20px 10px 10px 10px;\">\r\n        <p>\r\n            "));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControllabelDisclaimerText();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </p>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Creates the page-title user control. InitializeAsUserControl binds it to this page
        /// before its ID is set. Unlike the web controls above, no skin is applied to it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            ASP.uc_pagetitle_ascx @__ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                    @__ctrl = ((ASP.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.uc_pagetitle_ascx))));
            }
            else {
                    @__ctrl = new ASP.uc_pagetitle_ascx();
            }
            this.@PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// PageTitleArea holds just the page-title user control, framed by whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// SubtabsArea, like TopForm, receives only whitespace.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(computer_computerupgrade_algorithms_popupdisclaimer_aspx @__ctrl) {
            // Content reaches the master only through the six named templates below. Each name
            // must match a ContentPlaceHolder ID in that master, or the page fails when the master
            // is applied.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // InitializeCulture is the page hook for setting the request culture. Calling it here
            // runs it before any content template is registered.
            this.InitializeCulture();
            // CompiledTemplateBuilder defers each builder method until the master instantiates
            // that template. The controls for each area are therefore created at that point, not
            // during this call.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("TopForm", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControltopForm)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base call runs first. The control tree, the shared dependency list and input
            // validation then follow in that order, and the dependency step relies on the
            // constructor having filled @__fileDependencies.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Makes the form, query string and cookie collections check their values for
            // markup-like input when read. A match throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type. The value is the same for every
            // instance and request.
            return -584078733;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to the base handler, which runs the full page life cycle, including
            // FrameworkInitialize above.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
