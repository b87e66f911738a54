/*
 * Builds the control tree of the network discovery settings page, which renders inside the
 * WorkingArea master page. The constructor records the page, master and user-control files the
 * page depends on in a static field, once per type. FrameworkInitialize then builds the tree,
 * attaches those dependencies to the instance and switches on request validation. The tree is a
 * set of content templates, one per master placeholder. Each template's builder creates a named
 * user control or literal, stores it in the matching inherited field and surrounds it with
 * whitespace literals.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Presentation.Web.UC;

namespace ASP
{
    /// <summary>
    /// Request handler for ~/Settings/Networks_Discover.aspx; IRequiresSessionState gives it
    /// read-write session access, and the page logic comes from the base class, which reads the
    /// control fields assigned below.
    /// </summary>
    public class settings_networks_discover_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Discover, IRequiresSessionState, IHttpHandler
    {
        #region static fields

        /// <summary>
        /// Static flag, so the dependency list below is built by the first instance only and shared
        /// by all later instances of this page type.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Wrapped form of the constructor's ten paths; each page instance attaches it again in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        #endregion

        [DebuggerNonUserCode]
        public settings_networks_discover_aspx()
        {
            AppRelativeVirtualPath = "~/Settings/Networks_Discover.aspx";
            if (!__initialized)
            {
                // The array names every file whose change should make this page be rebuilt,
                // including the page itself at index 3 and the master page at index 6; each of the
                // 10 slots is filled.
                string[] dependencies = new string[10];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupStartStop.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/Settings/Networks_Discover.aspx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/MngLevSub.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/UC/WebApiStats.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/SubtabMenuNetworks.ascx";
                // The flag flips only after the list is stored, so an exception in
                // GetWrappedFileDependencies leaves it false and the next instance tries again.
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        #region Properties

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected global_asax ApplicationInstance
        {
            get { return (global_asax)Context.ApplicationInstance; }
        }
        #endregion

        #region Control Tree

        /// <summary>
        /// Creates the toolbar, stores it in the inherited ToolBar1 field so base-class code can
        /// reach it, binds it to this page, then turns on its Next button.
        /// </summary>
        [DebuggerNonUserCode]
        private uc_toolbar_ascx __BuildControlToolBar1()
        {
            uc_toolbar_ascx toolBar = new uc_toolbar_ascx();
            ToolBar1 = toolBar;
            toolBar.InitializeAsUserControl(Page);
            toolBar.ID = "ToolBar1";
            toolBar.NextVisible = true;
            return toolBar;
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent1(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_toolbar_ascx toolBar = __BuildControlToolBar1();
            parser.AddParsedSubObject(toolBar);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// No Text is set here, so this literal renders empty unless code with access to
        /// modalPopupCSSLink fills it before render.
        /// </summary>
        [DebuggerNonUserCode]
        private Literal __BuildControlmodalPopupCSSLink()
        {
            Literal literal = new Literal();
            modalPopupCSSLink = literal;
            literal.TemplateControl = this;
            literal.ID = "modalPopupCSSLink";
            return literal;
        }

        [DebuggerNonUserCode]
        private void __BuildControlCss1(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            Literal literal = __BuildControlmodalPopupCSSLink();
            parser.AddParsedSubObject(literal);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        private uc_popupstartstop_ascx __BuildControlpopupStartStop()
        {
            uc_popupstartstop_ascx popup = new uc_popupstartstop_ascx();
            popupStartStop = popup;
            popup.InitializeAsUserControl(Page);
            popup.ID = "popupStartStop";
            return popup;
        }

        [DebuggerNonUserCode]
        private void __BuildControltopForm(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_popupstartstop_ascx popup = __BuildControlpopupStartStop();
            parser.AddParsedSubObject(popup);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1()
        {
            uc_generalmessage_ascx message = new uc_generalmessage_ascx();
            GeneralMessage1 = message;
            message.InitializeAsUserControl(Page);
            message.ID = "GeneralMessage1";
            message.Type = GeneralMessageType.Info;
            return message;
        }

        [DebuggerNonUserCode]
        private Literal __BuildControlwarningMessage()
        {
            Literal literal = new Literal();
            warningMessage = literal;
            literal.TemplateControl = this;
            literal.ID = "warningMessage";
            return literal;
        }

        /// <summary>
        /// Fills ContentArea with the info message, then a paragraph whose only content is
        /// warningMessage, so text assigned to that literal appears between the &lt;p&gt; tags.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlContent3(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_generalmessage_ascx message = __BuildControlGeneralMessage1();
            parser.AddParsedSubObject(message);
            parser.AddParsedSubObject(new LiteralControl("\r\n    <p>\r\n        "));
            Literal warning = __BuildControlwarningMessage();
            parser.AddParsedSubObject(warning);
            parser.AddParsedSubObject(new LiteralControl("</p>\r\n"));
        }

        [DebuggerNonUserCode]
        private uc_subtabmenunetworks_ascx __BuildControlSubtabMenuNetworks1()
        {
            uc_subtabmenunetworks_ascx subtabMenu = new uc_subtabmenunetworks_ascx();
            SubtabMenuNetworks1 = subtabMenu;
            subtabMenu.InitializeAsUserControl(Page);
            subtabMenu.ID = "SubtabMenuNetworks1";
            return subtabMenu;
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent4(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_subtabmenunetworks_ascx subtabMenu = __BuildControlSubtabMenuNetworks1();
            parser.AddParsedSubObject(subtabMenu);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        private uc_pagetitle_ascx __BuildControlPageTitle1()
        {
            uc_pagetitle_ascx pageTitle = new uc_pagetitle_ascx();
            PageTitle1 = pageTitle;
            pageTitle.InitializeAsUserControl(Page);
            pageTitle.ID = "PageTitle1";
            return pageTitle;
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent5(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_pagetitle_ascx pageTitle = __BuildControlPageTitle1();
            parser.AddParsedSubObject(pageTitle);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Points the page at WorkingArea.master and registers one template per placeholder by
        /// name; each name must match a ContentPlaceHolder ID in the master, and the builders run
        /// when the master instantiates the templates, not here.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlTree(settings_networks_discover_aspx page)
        {
            page.MasterPageFile = "~/WorkingArea.master";
            InitializeCulture();
            AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent1)));
            AddContentTemplate("CssArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlCss1)));
            AddContentTemplate("TopForm", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControltopForm)));
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent3)));
            AddContentTemplate("SubtabsArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent4)));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent5)));
            // With a master page, only whitespace may sit directly in the page outside the content
            // templates; these five newline literals are that whitespace.
            IParserAccessor parser = page;
            for (int i = 0; i < 5; i++)
            {
                parser.AddParsedSubObject(new LiteralControl("\r\n"));
            }
        }

        #endregion

        /// <summary>
        /// Order matters: the base call comes first, then the tree so the inherited control fields
        /// exist, then the file dependencies. ValidateInput comes last and makes later reads of
        /// Form, QueryString and Cookies check for potentially dangerous input.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            Request.ValidateInput();
        }

        /// <summary>
        /// Constant identifying this page type, returned as is rather than computed.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -1954964277;
        }

        /// <summary>
        /// Delegates to the base handler; this override is the entry point ASP.NET calls for each
        /// request to this URL.
        /// </summary>
        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
