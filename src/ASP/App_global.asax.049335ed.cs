/*
 * Two ASP.NET page handlers build the server control trees for two tool pages. Each derives from a
 * code-behind class in Dalvato.Go.Presentation.Web.Tools and implements IRequiresSessionState, so
 * session state is loaded for its requests. The constructor fills a static dependency list the
 * first time the class is instantiated. FrameworkInitialize then builds the control tree, attaches
 * those dependencies and turns on request validation. The first page places five template builders
 * into named placeholders of a master page, while the second writes a complete XHTML document with
 * its own head and form. Each build method creates a control, stores it in a base-class field
 * where one exists, sets its ID and adds it to its parent in markup order.
 */
namespace ASP {
    using System;
    using System.Web.SessionState;

    /// <summary>
    /// tools_rvd02_aspx class.
    /// </summary>
    public class tools_rvd02_aspx : Dalvato.Go.Presentation.Web.Tools.RVD02, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Static flag shared by every instance of this class. It is set once the dependency list
        /// below has been filled, so later constructions skip that block.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returned for the file list. It is filled once
        /// and then handed to AddWrappedFileDependencies on every FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public tools_rvd02_aspx() {
            // This is set on each instance, because it is per-object state, unlike the static
            // dependency list. It ties the handler to the markup file it serves.
            this.AppRelativeVirtualPath = "~/Tools/RVD02.aspx";
            if ((@__initialized == false)) {
                // Lists the page, its master page and the six user controls it pulls in, so all of
                // them are tracked as dependencies of this page.
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/Tools/RVD02.aspx",
                            "~/UC/MenuGeneral.ascx",
                            "~/UC/MngLevSub.ascx",
                            "~/UC/PageTitle.ascx",
                            "~/UC/WebApiStats.ascx",
                            "~/WorkingArea.master",
                            "~/UC/GeneralMessage.ascx",
                            "~/UC/ToolBar.ascx"});
                // The flag is set only after the list is stored, so an instance never sees the
                // flag set while the list is still empty.
                @__initialized = true;
            }
        }

        /// <summary>
        /// Returns the request's profile cast to DefaultProfile. A null profile passes through as
        /// null, and a profile of any other type makes the cast throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returns the request's application object cast to global_asax. The cast throws if the
        /// application instance is of a different type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Body of the ScriptArea template. It adds a single literal holding a script reference to
        /// /script/js/rvd.js, with no server controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlScript1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/rvd." +
                        "js\"></script>\r\n"));
        }

        /// <summary>
        /// Body of the CssArea template. It adds a single literal linking /media/css/rvd.css for
        /// screen media.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/media/css/rvd.css\" type=\"text/css\" media=\"" +
                        "screen\" />\r\n"));
        }
        #pragma warning disable 1591

        /// <summary>
        /// Creates the toolbar user control. If an HttpRuntime.WebObjectActivator is registered,
        /// the instance is resolved through it; otherwise it is constructed directly. Every other
        /// activator-aware builder in this document follows the same pattern.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx)));
            }
            else {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            // Stores the control in the ToolBar1 field so the code-behind can reach it. This
            // happens before InitializeAsUserControl and before the markup properties are applied.
            this.ToolBar1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "ToolBar1";
            // BackVisible and RvdVisible are the two toolbar properties that the markup sets to
            // true. Every other toolbar setting keeps the control's own default.
            @__ctrl.BackVisible = true;
            @__ctrl.RvdVisible = true;
            return @__ctrl;
        }

        /// <summary>
        /// Body of the ToolbarArea template. It adds line-break whitespace, then the toolbar
        /// control, then a line break.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_toolbar_ascx @__ctrl2 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Creates the literal inside the loading box. TemplateControl is set to this page because
        /// the control is built inside a content template and not directly under the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitLoadingInProgress() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal)));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // The code-behind fills litLoadingInProgress through this field. If it stays empty,
            // the loader paragraph renders only the progress image.
            this.litLoadingInProgress = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).TemplateControl = this;
            ((System.Web.UI.Control)(@__ctrl)).ID = "litLoadingInProgress";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the label shown in the title box. Like the loading literal, it is tied to this
        /// page through TemplateControl.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControldeviceSelected() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label)));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.deviceSelected = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).TemplateControl = this;
            // Applies the page's theme skin for Label to this control before its ID is set. With
            // no theme, this has no visible effect.
            @__ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.Control)(@__ctrl)).ID = "deviceSelected";
            return @__ctrl;
        }

        #pragma warning restore 1591

        /// <summary>
        /// Body of the ContentArea template. One large literal declares a client-side
        /// rvd_localization object and opens the loader box. The two server controls are spliced
        /// between the fixed markup segments, in the order the literals are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxToolsWidgetRVD\" class=\"rvdWaitLoading\">\r\n        <!-- ### L" +
                        "OCALIZATION ### -->\r\n\r\n        <script language=\"JavaScript\" type=\"text/Ja" +
                        "vaScript\">\r\n\r\n\t\t\tvar rvd_localization = {\r\n\t\t\t\t\'init1\': \' init_rvd \',\r\n\t\t\t\t" +
                        "\'mouseaction1\': \' pressed_button \',\r\n\t\t\t\t\'mouseaction2\': \' holded_button" +
                        " \',\r\n\t\t\t\t\'buttondesc\': {\r\n\t\t\t\t\t\'0\': \' desc_0 \',\r\n\t\t\t\t\t\'1\': \' desc_1" +
                        " \',\r\n\t\t\t\t\t\'2\': \' desc_2 \',\r\n\t\t\t\t\t\'3\': \' desc_3 \',\r\n\t\t\t\t\t\'4\': \' desc" +
                        "_4 \',\r\n\t\t\t\t\t\'5\': \' desc_5 \',\r\n\t\t\t\t\t\'6\': \' desc_6 \',\r\n\t\t\t\t\t\'7\': \' " +
                        "desc_7 \',\r\n\t\t\t\t\t\'8\': \' desc_8 \',\r\n\t\t\t\t\t\'9\': \' desc_9 \',\r\n\t\t\t\t\t\'10\':" +
                        " \' desc_10 \',\r\n\t\t\t\t\t\'11\': \' desc_11 \',\r\n\t\t\t\t\t\'12\': \' desc_12 \',\r\n\t\t" +
                        "\t\t\t\'13\': \' desc_13 \',\r\n\t\t\t\t\t\'14\': \' desc_14 \',\r\n\t\t\t\t\t\'15\': \' desc_15 " +
                        "',\r\n\t\t\t\t\t\'16\': \' desc_16 \',\r\n\t\t\t\t\t\'17\': \' desc_17 \',\r\n\t\t\t\t\t\'18\': \' d" +
                        "esc_18 \',\r\n\t\t\t\t\t\'19\': \' desc_19 \',\r\n\t\t\t\t\t\'20\': \' desc_20 \',\r\n\t\t\t\t\t" +
                        "\'21\': \' desc_21 \',\r\n\t\t\t\t\t\'22\': \' desc_22 \',\r\n\t\t\t\t\t\'23\': \' desc_23 \',\r\n\t\t" +
                        "\t\t\t\'24\': \' desc_24 \',\r\n\t\t\t\t\t\'25\': \' desc_25 \',\r\n\t\t\t\t\t\'26\': \' desc_26 \',\r" +
                        "\n\t\t\t\t\t\'27\': \' desc_27 \'\r\n\t\t\t\t}\r\n\t\t\t\t};\r\n        </script>\r\n\r\n        " +
                        "<!-- ### WAIT-LOADING ### -->\r\n        <div id=\"rvdLoader\" class=\"generalmessag" +
                        "e updateprogress\">\r\n            <p>\r\n                <img src=\"/media/img/Comm" +
                        "on/Ajax/Progress.gif\" alt=\"\" />"));
            // Inserted right after the progress image, inside the rvdLoader paragraph.
            global::System.Web.UI.WebControls.Literal litLoadingInProgress1 = this.@__BuildControllitLoadingInProgress();
            @__parser.AddParsedSubObject(litLoadingInProgress1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </p>\r\n        </div>\r\n        <div id=\"boxTitle\">\r\n            <" +
                        "p>\r\n                "));
            // Inserted inside the boxTitle paragraph, between the two literal segments that open
            // and close it.
            global::System.Web.UI.WebControls.Label deviceSelected1 = this.@__BuildControldeviceSelected();
            @__parser.AddParsedSubObject(deviceSelected1);
            // Closes the title box and emits the stage containers: device skin, buttons, display
            // and logger list. They hold only non-breaking spaces and one empty list item, so the
            // server puts no content in them.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </p>\r\n        </div>\r\n        <div id=\"boxStage\">\r\n            <di" +
                        "v id=\"boxDevice\">\r\n                &#160;\r\n                <div id=\"boxDevS" +
                        "kin\">&#160;</div>\r\n                <div id=\"boxDevButtons\">&#160;</div>\r\n " +
                        "               <div id=\"boxDevDisplay\">&#160;</div>\r\n            </div>\r" +
                        "\n            <div id=\"boxLogger\">\r\n                &#160;\r\n                <ul" +
                        " id=\"logList\">\r\n                    <!-- Init DOM list elements -->\r\n    " +
                        "                <li></li>\r\n                </ul>\r\n            </div>\r\n   " +
                        "     </div>\r\n    </div>\r\n"));
        }
        #pragma warning disable 1591

        /// <summary>
        /// Creates the page title user control and stores it in PageTitle1. It uses the same
        /// activator fallback as the toolbar but sets no extra properties.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx)));
            }
            else {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "PageTitle1";
            return @__ctrl;
        }
        #pragma warning restore 1591

        /// <summary>
        /// Body of the PageTitleArea template. It adds the page title control, padded by whitespace
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl2 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Builds the top level of RVD02 as a content page. The master page file and ClientIDMode
        /// must be set before any content is attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(tools_rvd02_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // With ClientIDMode.Static, rendered client IDs equal the server IDs. For example, the
            // label renders as id="deviceSelected" rather than with its container IDs prefixed, so
            // client-side markup can find it by that exact name.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Culture is initialized before any template is registered or any control is created.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each template is registered under a placeholder name. The master page instantiates
            // it into the placeholder with the same ID, so the five names must match placeholders
            // in WorkingArea.master.
            @__ctrl.AddContentTemplate("ScriptArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlScript1));
            @__ctrl.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlCss1));
            @__ctrl.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            @__ctrl.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            @__ctrl.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            // These four literals are the line breaks between the Content blocks in the markup.
            // They carry no content.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// The order matters: the base class initializes first, then the tree is built, then the
        /// dependencies are attached and input validation is enabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Marks the request collections for validation. Reading form, query string or cookie
            // values that look like markup later throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant instead of computing a hash at run time. ASP.NET's page base
        /// class uses this value as part of its view state checks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1074537809;
        }

        /// <summary>
        /// Delegates straight to the base Page pipeline with no added behavior.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }

    /// <summary>
    /// tools_parameters02report_aspx class.
    /// </summary>
    public class tools_parameters02report_aspx : Dalvato.Go.Presentation.Web.Tools.Parameters02Report, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Same one-time flag as in the first page, but scoped to this class, so the two pages
        /// initialize independently.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped form of this page's two-file dependency list, reused by every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public tools_parameters02report_aspx() {
            // The handler serves ~/Tools/Parameters02Report.aspx. This path is set per instance in
            // the same way as the first page.
            this.AppRelativeVirtualPath = "~/Tools/Parameters02Report.aspx";
            if ((@__initialized == false)) {
                // This page has no master page, so only the page markup and the toolbar control
                // file are listed as dependencies.
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/Tools/Parameters02Report.aspx",
                            "~/UC/ToolBar.ascx"});
                @__initialized = true;
            }
        }

        /// <summary>
        /// Same typed profile accessor as in the first page. A null profile gives null, and another
        /// profile type throws on the cast.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Same typed application accessor. It throws if the application instance is not
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        #pragma warning disable 1591

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Cache-Control");
            @__ctrl.Content = "no-cache";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Pragma");
            @__ctrl.Content = "no-cache";
            return @__ctrl;
        }

        /// <summary>
        /// Expires meta tag with content -1. A value that is not a valid date is commonly treated
        /// as already expired.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Expires");
            @__ctrl.Content = "-1";
            return @__ctrl;
        }

        /// <summary>
        /// Content-Type meta tag declaring HTML in UTF-8.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlMeta)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }

        /// <summary>
        /// Stylesheet link to /media/css/style.css for screen media. The rel, type and media values
        /// are passed through as raw attributes, while Href uses the typed property.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control6() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlLink)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlLink)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            @__ctrl.Href = "/media/css/style.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("media", "screen");
            return @__ctrl;
        }

        /// <summary>
        /// Builds the head element with the explicit tag name "head" and stores it in Head1. Unlike
        /// the other controls, it is always constructed directly and never through the activator.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ID = "Head1";
            // Children are added in order: four meta tags, the stylesheet link, then an inline
            // print style.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl4 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl5 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl5);
            // When printing, this hides elements with class noPrint. The toolbar div in the form
            // carries that class, so printed output shows only the content area.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style media=\"print\">\r\n        .noPrint {\r\n            display: none;\r\n" +
                        "        }\r\n    </style>\r\n"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the print button literal. No TemplateControl is set, because the control sits
        /// under this page's own form and not inside a template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitPrintButton() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal)));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // The code-behind writes into litPrintButton through this field. It renders inside the
            // toolbar table cell.
            this.litPrintButton = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ID = "litPrintButton";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the literal that renders device information at the top of the content area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDeviceInformation() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal)));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDeviceInformation = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ID = "litDeviceInformation";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the literal for the report table. It is placed inside the
        /// pnlWrapperParameters02Table div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitTable() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal)));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litTable = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ID = "litTable";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the form and stores it in form1. The form's markup is fixed, except for the three
        /// literals spliced in between its segments.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.form1 = @__ctrl;
            ((System.Web.UI.Control)(@__ctrl)).ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Opens the working-area wrapper and the noPrint toolbar table. The xmlns:asp
            // attribute on the wrapper div is rendered as plain text.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div id=\"workingArea\">\r\n            <div class=\"wkaWrapperArea" +
                        " showToolbar\" id=\"WkaWrapperArea\" xmlns:asp=\"http://schemas.microsoft.com" +
                        "/ASPNET/20\">\r\n                <div class=\"wkaToolbarArea noPrint\" id=\"WkaTo" +
                        "olbarArea\">\r\n                    <table>\r\n                        <tbody" +
                        ">\r\n                            <tr>\r\n                                <td class" +
                        "=\"dosome\">\r\n                                    "));
            // The print button goes into the single toolbar cell, between the segment that opens
            // the cell and the one that closes the table.
            global::System.Web.UI.WebControls.Literal litPrintButton1 = this.@__BuildControllitPrintButton();
            @__parser.AddParsedSubObject(litPrintButton1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n  " +
                        "                      </tbody>\r\n                    </table>\r\n             " +
                        "   </div>\r\n                <div id=\"WkaContentArea\" class=\"wkaContentAr" +
                        "ea\">\r\n                    "));
            // Device information comes first in the content area, ahead of the table wrapper.
            global::System.Web.UI.WebControls.Literal litDeviceInformation1 = this.@__BuildControllitDeviceInformation();
            @__parser.AddParsedSubObject(litDeviceInformation1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <div id=\"pnlWrapperParameters02Table\" class=\"wrpSuperPa" +
                        "rameterTable\">\r\n                        "));
            // The table literal is the last server control in the form. The next literal closes
            // every wrapper opened above.
            global::System.Web.UI.WebControls.Literal litTable1 = this.@__BuildControllitTable();
            @__parser.AddParsedSubObject(litTable1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n  " +
                        "      </div>\r\n    "));
            // Returns the filled form to the tree builder, which places it inside body.
            return @__ctrl;
        }
        #pragma warning restore 1591

        /// <summary>
        /// Builds RVD02's sibling as a standalone document: doctype and html, the head, body with
        /// the form, then the closing tags. ClientIDMode is not set here, so this page keeps the
        /// mode it inherits.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(tools_parameters02report_aspx @__ctrl) {
            // As in the first page, culture is initialized before any control is created.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://" +
                        "www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://ww" +
                        "w.w3.org/1999/xhtml\">\r\n"));
            // The head must be added before the body literal so the rendered document keeps head
            // before body.
            global::System.Web.UI.HtmlControls.HtmlHead Head11 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(Head11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlForm form11 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(form11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>"));
        }

        /// <summary>
        /// Uses the same sequence as the first page: base initialization, tree building, dependency
        /// attachment, then input validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Request validation is enabled here too. Suspicious values in the request collections
            // throw when the page code reads them.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Fixed value used in place of a run-time hash, distinct from the first page's constant.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -641186885;
        }

        /// <summary>
        /// Passes the request straight to the base Page processing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
