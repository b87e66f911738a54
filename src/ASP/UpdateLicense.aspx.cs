/*
 * Builds the license-update page's control tree at runtime. The constructor records the page's
 * virtual path and, once per process, the files the page depends on; FrameworkInitialize then
 * attaches the master page, registers four content templates and turns on request validation. Each
 * template method writes static markup and adds controls made by a matching factory method, which
 * also stores each control in the inherited field of the same name so the base page class can fill
 * and read it. The content area shows the current license, a 29-character box for a new one and an
 * upgrade button whose click goes to btnUpgradeLicense_Click.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Implements IRequiresSessionState so the runtime loads read-write session state before the
    /// page runs, and IHttpHandler so instances serve requests directly.
    /// </summary>
    public class computer_updatelicense_aspx : Dalvato.Go.Presentation.Web.Computer.UpdateLicense, IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Shared by all instances: set by the first constructor after it stores the dependency
        /// list, so later constructions skip rebuilding it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Built once from the virtual paths below and added to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode]
        public computer_updatelicense_aspx()
        {
            // Set before any control is built, so "~/" paths resolve against this page's location.
            AppRelativeVirtualPath = "~/Computer/UpdateLicense.aspx";
            if (!__initialized)
            {
                // Nine entries: this page's markup, the master page and seven user controls, of
                // which only the toolbar, message and page title controls are created in this
                // class.
                string[] dependencies = new string[9];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupStartStop.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/WebApiStats.ascx";
                dependencies[7] = "~/Computer/UpdateLicense.aspx";
                dependencies[8] = "~/UC/MenuGeneral.ascx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws InvalidCastException if
        /// the configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Same cast pattern for the application instance, which must be a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get { return (global_asax)Context.ApplicationInstance; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private uc_toolbar_ascx __BuildControlToolBar1()
        {
            uc_toolbar_ascx toolBar;
            // When an activator is registered, the control is taken from it so a service provider
            // can build it; otherwise it is constructed directly. Every factory method below
            // follows this pattern.
            if (HttpRuntime.WebObjectActivator != null)
                toolBar = (uc_toolbar_ascx)HttpRuntime.WebObjectActivator.GetService(typeof(uc_toolbar_ascx));
            else
                toolBar = new uc_toolbar_ascx();
            // Assigned to the inherited field so base-class code can reach the toolbar once the
            // tree is built.
            ToolBar1 = toolBar;
            // Ties the user control to this page before it joins the tree, so its own markup and
            // lifecycle run under this page.
            toolBar.InitializeAsUserControl(Page);
            toolBar.ID = "ToolBar1";
            return toolBar;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent2(Control container)
        {
            // Runs when the ToolbarArea template is instantiated; container is the control the
            // template is built into, and the LiteralControls keep the markup's whitespace around
            // the toolbar.
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_toolbar_ascx toolBar = __BuildControlToolBar1();
            parser.AddParsedSubObject(toolBar);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Literal __BuildControlmodalPopupCSSLink()
        {
            Literal literal;
            if (HttpRuntime.WebObjectActivator != null)
                literal = (Literal)HttpRuntime.WebObjectActivator.GetService(typeof(Literal));
            else
                literal = new Literal();
            modalPopupCSSLink = literal;
            // Setting TemplateControl makes the literal resolve relative paths and resources
            // against this page.
            literal.TemplateControl = this;
            literal.ID = "modalPopupCSSLink";
            return literal;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlCss1(Control container)
        {
            // Fills the CssArea placeholder with a single server literal, presumably so code can
            // write a stylesheet link into it at runtime.
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            Literal cssLink = __BuildControlmodalPopupCSSLink();
            parser.AddParsedSubObject(cssLink);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1()
        {
            uc_generalmessage_ascx message;
            if (HttpRuntime.WebObjectActivator != null)
                message = (uc_generalmessage_ascx)HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx));
            else
                message = new uc_generalmessage_ascx();
            GeneralMessage1 = message;
            message.InitializeAsUserControl(Page);
            message.ID = "GeneralMessage1";
            ((IAttributeAccessor)message).SetAttribute("ExtraCssClass", "actionfeedback");
            return message;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private uc_generalmessage_ascx __BuildControlGeneralMessageRestartNeeded()
        {
            uc_generalmessage_ascx message;
            if (HttpRuntime.WebObjectActivator != null)
                message = (uc_generalmessage_ascx)HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx));
            else
                message = new uc_generalmessage_ascx();
            // A second, independent instance of the same message control with its own ID and
            // field, so the two messages can be shown or hidden separately.
            GeneralMessageRestartNeeded = message;
            message.InitializeAsUserControl(Page);
            message.ID = "GeneralMessageRestartNeeded";
            ((IAttributeAccessor)message).SetAttribute("ExtraCssClass", "actionfeedback");
            return message;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Literal __BuildControlliteralBoxTitle()
        {
            Literal literal;
            if (HttpRuntime.WebObjectActivator != null)
                literal = (Literal)HttpRuntime.WebObjectActivator.GetService(typeof(Literal));
            else
                literal = new Literal();
            literalBoxTitle = literal;
            literal.TemplateControl = this;
            literal.ID = "literalBoxTitle";
            return literal;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Literal __BuildControllitCurrentLicTitle()
        {
            Literal literal;
            if (HttpRuntime.WebObjectActivator != null)
                literal = (Literal)HttpRuntime.WebObjectActivator.GetService(typeof(Literal));
            else
                literal = new Literal();
            litCurrentLicTitle = literal;
            literal.TemplateControl = this;
            literal.ID = "litCurrentLicTitle";
            return literal;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Literal __BuildControllitCurrentLicText()
        {
            Literal literal;
            if (HttpRuntime.WebObjectActivator != null)
                literal = (Literal)HttpRuntime.WebObjectActivator.GetService(typeof(Literal));
            else
                literal = new Literal();
            litCurrentLicText = literal;
            literal.TemplateControl = this;
            literal.ID = "litCurrentLicText";
            return literal;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Literal __BuildControllitNewLicenseTitle()
        {
            Literal literal;
            if (HttpRuntime.WebObjectActivator != null)
                literal = (Literal)HttpRuntime.WebObjectActivator.GetService(typeof(Literal));
            else
                literal = new Literal();
            litNewLicenseTitle = literal;
            literal.TemplateControl = this;
            literal.ID = "litNewLicenseTitle";
            return literal;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private TextBox __BuildControltextBoxNewLicense()
        {
            TextBox textBox;
            if (HttpRuntime.WebObjectActivator != null)
                textBox = (TextBox)HttpRuntime.WebObjectActivator.GetService(typeof(TextBox));
            else
                textBox = new TextBox();
            textBoxNewLicense = textBox;
            textBox.TemplateControl = this;
            // The skin is applied before the ID, style and MaxLength are set, so those explicit
            // values override anything the skin sets for the same properties.
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = "textBoxNewLicense";
            ((IAttributeAccessor)textBox).SetAttribute("Style", "width: 370px");
            // Rendered as the input's maxlength attribute, so the browser stops typing after 29
            // characters.
            textBox.MaxLength = 29;
            return textBox;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private Button __BuildControlbtnUpgradeLicense()
        {
            Button button;
            if (HttpRuntime.WebObjectActivator != null)
                button = (Button)HttpRuntime.WebObjectActivator.GetService(typeof(Button));
            else
                button = new Button();
            btnUpgradeLicense = button;
            button.TemplateControl = this;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnUpgradeLicense";
            // Removing the handler before adding it leaves exactly one subscription, even if the
            // activator returns an instance that was already wired.
            button.Click -= btnUpgradeLicense_Click;
            button.Click += btnUpgradeLicense_Click;
            return button;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent3(Control container)
        {
            // Builds the ContentArea body: the two message controls, then a nested table whose
            // rows hold the current license title and text, the new-license title and text box,
            // and the upgrade button.
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_generalmessage_ascx generalMessage = __BuildControlGeneralMessage1();
            parser.AddParsedSubObject(generalMessage);
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_generalmessage_ascx restartMessage = __BuildControlGeneralMessageRestartNeeded();
            parser.AddParsedSubObject(restartMessage);
            // Opens the box div, the outer table, the detail blockquote and the h5 that the
            // box-title literal sits in.
            parser.AddParsedSubObject(new LiteralControl("\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n                    <blockquote class=\"detail\">\r\n                        <h5>\r\n                            "));
            Literal boxTitle = __BuildControlliteralBoxTitle();
            parser.AddParsedSubObject(boxTitle);
            parser.AddParsedSubObject(new LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n                                <th>\r\n                                    "));
            Literal currentLicenseTitle = __BuildControllitCurrentLicTitle();
            parser.AddParsedSubObject(currentLicenseTitle);
            parser.AddParsedSubObject(new LiteralControl("\r\n                                </th>\r\n                                <td>\r\n                                    "));
            Literal currentLicenseText = __BuildControllitCurrentLicText();
            parser.AddParsedSubObject(currentLicenseText);
            // The row id "uploadSystem" is plain markup text, not a server control, so it can be
            // addressed only on the client.
            parser.AddParsedSubObject(new LiteralControl("\r\n                                </td>\r\n                                <td></td>\r\n                            </tr>\r\n                            <tr id=\"uploadSystem\">\r\n                                <th>\r\n                                    "));
            Literal newLicenseTitle = __BuildControllitNewLicenseTitle();
            parser.AddParsedSubObject(newLicenseTitle);
            parser.AddParsedSubObject(new LiteralControl("\r\n                                </th>\r\n                                <td>\r\n                                    "));
            TextBox newLicenseBox = __BuildControltextBoxNewLicense();
            parser.AddParsedSubObject(newLicenseBox);
            parser.AddParsedSubObject(new LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <th />\r\n                                <td>\r\n                                    "));
            Button upgradeButton = __BuildControlbtnUpgradeLicense();
            parser.AddParsedSubObject(upgradeButton);
            // Closes every element opened in the earlier markup chunks; the chunks must stay
            // balanced as a set, since none of them is valid HTML on its own.
            parser.AddParsedSubObject(new LiteralControl("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private uc_pagetitle_ascx __BuildControlPageTitle1()
        {
            uc_pagetitle_ascx pageTitle;
            if (HttpRuntime.WebObjectActivator != null)
                pageTitle = (uc_pagetitle_ascx)HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx));
            else
                pageTitle = new uc_pagetitle_ascx();
            PageTitle1 = pageTitle;
            pageTitle.InitializeAsUserControl(Page);
            pageTitle.ID = "PageTitle1";
            return pageTitle;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent5(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_pagetitle_ascx pageTitle = __BuildControlPageTitle1();
            parser.AddParsedSubObject(pageTitle);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(computer_updatelicense_aspx page)
        {
            // The master page must be set this early; ASP.NET rejects changes to MasterPageFile
            // after the PreInit stage.
            page.MasterPageFile = "~/WorkingArea.master";
            // Called before the content templates are registered, so the culture is already in
            // place when the controls are built.
            InitializeCulture();
            // Each key must match a ContentPlaceHolder ID in WorkingArea.master; the master
            // instantiates a template only for a placeholder with that ID.
            AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(__BuildControlContent2));
            AddContentTemplate("CssArea", new CompiledTemplateBuilder(__BuildControlCss1));
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(__BuildControlContent3));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(__BuildControlContent5));
            IParserAccessor parser = page;
            // With a master page, only whitespace may appear outside the content blocks, so these
            // three literals hold nothing else.
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // The base setup runs first; the tree is built next, so the controls exist before
            // later lifecycle stages.
            base.FrameworkInitialize();
            __BuildControlTree(this);
            // Adds the shared dependency list to this instance's response file dependencies.
            AddWrappedFileDependencies(__fileDependencies);
            // Enables request validation, so form, query string and cookie values are checked for
            // markup-like input when read, and an HttpRequestValidationException is thrown if such
            // input is found.
            Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value the page framework uses to identify this page type, for
            // example when checking view state posted back to it.
            return -466431482;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            // Adds no behaviour of its own and hands the whole request to the base page's
            // processing.
            base.ProcessRequest(context);
        }
    }
}
