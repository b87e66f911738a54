/*
 * Builds the control tree of the second network discovery settings page inside the WorkingArea
 * master page. It adds a network filter, a networks grid with a scrollable-grid stylesheet, and a
 * toolbar with grid and selection commands. As in the first discovery page, the constructor stores
 * the dependency list once per type, and FrameworkInitialize builds the tree, attaches the
 * dependencies and switches on request validation. Each content template creates named controls
 * and stores them in inherited fields for the base class. ContentArea differs: it renders through
 * a delegate that writes its two child controls by index. It then emits client script that wires
 * the grid-save link to a wait popup and the toolbar's save postback.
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
    /// Handler for ~/Settings/Networks_Discover_02.aspx with read-write session access; the base
    /// class supplies the page logic.
    /// </summary>
    public class settings_networks_discover_02_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Discover_02, IRequiresSessionState, IHttpHandler
    {
        #region static fields

        /// <summary>
        /// Static, so only the first instance builds the dependency list; later instances reuse
        /// __fileDependencies.
        /// </summary>
        private static bool __initialized;
        private static object __fileDependencies;

        #endregion

        [DebuggerNonUserCode]
        public settings_networks_discover_02_aspx()
        {
            AppRelativeVirtualPath = "~/Settings/Networks_Discover_02.aspx";
            if (!__initialized)
            {
                // Twelve files whose change should make the page be rebuilt: the page itself, the
                // master and user controls, including the grid, filter and generic popup controls
                // that the first discovery page does not list.
                string[] dependencies = new string[12];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupGenericFrame.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/Settings/Networks_Discover_02.aspx";
                dependencies[4] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[5] = "~/UC/NetworkGridControl.ascx";
                dependencies[6] = "~/UC/MngLevSub.ascx";
                dependencies[7] = "~/WorkingArea.master";
                dependencies[8] = "~/UC/PageTitle.ascx";
                dependencies[9] = "~/UC/WebApiStats.ascx";
                dependencies[10] = "~/UC/SubtabItem.ascx";
                dependencies[11] = "~/UC/NetworkFilter.ascx";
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
        /// Creates ToolBar1 and switches on Back, grid filter, grid editing and selection commands;
        /// the base class and __RenderContent3 later reach the toolbar through this field.
        /// </summary>
        [DebuggerNonUserCode]
        private uc_toolbar_ascx __BuildControlToolBar1()
        {
            uc_toolbar_ascx toolBar = new uc_toolbar_ascx();
            ToolBar1 = toolBar;
            toolBar.InitializeAsUserControl(Page);
            toolBar.ID = "ToolBar1";
            toolBar.BackVisible = true;
            toolBar.GridFilterVisible = true;
            ((IAttributeAccessor)toolBar).SetAttribute("GridScanningVisible", "true");
            toolBar.GridEditingVisible = true;
            toolBar.SelectionCommandsVisible = true;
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

        [DebuggerNonUserCode]
        private uc_popupgenericframe_ascx __BuildControlpopupGenericFrame()
        {
            uc_popupgenericframe_ascx popup = new uc_popupgenericframe_ascx();
            popupGenericFrame = popup;
            popup.InitializeAsUserControl(Page);
            popup.ID = "popupGenericFrame";
            return popup;
        }

        [DebuggerNonUserCode]
        private void __BuildControltopForm(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_popupgenericframe_ascx popup = __BuildControlpopupGenericFrame();
            parser.AddParsedSubObject(popup);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Filter control for FilterArea, a placeholder the first discovery page does not fill.
        /// </summary>
        [DebuggerNonUserCode]
        private uc_networkfilter_ascx __BuildControlNetworkFilter1()
        {
            uc_networkfilter_ascx filter = new uc_networkfilter_ascx();
            NetworkFilter1 = filter;
            filter.InitializeAsUserControl(Page);
            filter.ID = "NetworkFilter1";
            return filter;
        }

        [DebuggerNonUserCode]
        private void __BuildControlContent2(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            uc_networkfilter_ascx filter = __BuildControlNetworkFilter1();
            parser.AddParsedSubObject(filter);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        private Literal __BuildControlmodalPopupCSSLink()
        {
            Literal literal = new Literal();
            modalPopupCSSLink = literal;
            literal.TemplateControl = this;
            literal.ID = "modalPopupCSSLink";
            return literal;
        }

        /// <summary>
        /// CssArea holds the modalPopupCSSLink literal, which nothing here gives text, plus a fixed
        /// stylesheet link for the scrollable grid layout.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlCss1(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            Literal literal = __BuildControlmodalPopupCSSLink();
            parser.AddParsedSubObject(literal);
            parser.AddParsedSubObject(new LiteralControl("\r\n    <link rel=\"stylesheet\" href=\"/media/css/styleScrollableGrid.css\" type=\"text/css\" media=\"screen\" />\r\n"));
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

        /// <summary>
        /// Grid control stored in NetworksGrid1; Level2CheckedOnState is set to true here and
        /// nowhere else in this class.
        /// </summary>
        [DebuggerNonUserCode]
        private uc_networkgridcontrol_ascx __BuildControlNetworksGrid1()
        {
            uc_networkgridcontrol_ascx grid = new uc_networkgridcontrol_ascx();
            NetworksGrid1 = grid;
            grid.InitializeAsUserControl(Page);
            grid.ID = "NetworksGrid1";
            grid.Level2CheckedOnState = true;
            return grid;
        }

        /// <summary>
        /// Adds the message and grid as children 0 and 1, then hands rendering to __RenderContent3.
        /// That method reads the children by index, so adding, removing or reordering controls here
        /// must be matched there.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlContent3(Control container)
        {
            IParserAccessor parser = container;
            uc_generalmessage_ascx message = __BuildControlGeneralMessage1();
            parser.AddParsedSubObject(message);
            uc_networkgridcontrol_ascx grid = __BuildControlNetworksGrid1();
            parser.AddParsedSubObject(grid);
            // With a render delegate set, the container no longer renders its children itself;
            // __RenderContent3 must write each of them.
            container.SetRenderMethodDelegate(new RenderMethod(__RenderContent3));
        }

        /// <summary>
        /// Writes the message, the grid and then an inline script; the text between the writes is
        /// markup whitespace.
        /// </summary>
        private void __RenderContent3(HtmlTextWriter writer, Control parameterContainer)
        {
            writer.Write("\r\n    ");
            parameterContainer.Controls[0].RenderControl(writer);
            writer.Write("\r\n    ");
            parameterContainer.Controls[1].RenderControl(writer);
            // On domready the script takes the first anchor with class watGridSave. If one exists,
            // it adds a click handler and sets onclick to return false, cancelling the link's own
            // navigation. The handler opens ../UC/PopupGenericFrameWait.aspx through
            // genericPopup.openPopup with the arguments 350, 300 and true, then runs the postback
            // call written next.
            writer.Write("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\r\n\r\n        window.addEvent('domready', function () {\r\n\r\n            //networkExt.gridExt.initialize();\r\n            var _linkButtonContextActionSaveNetworkDiscovery = $$('a.watGridSave')[0];\r\n\r\n            //alert('1:  ' + _linkButtonContextActionSaveNetworkDiscovery);\r\n\r\n            if (_linkButtonContextActionSaveNetworkDiscovery) {\r\n                _linkButtonContextActionSaveNetworkDiscovery.addEvent('click', onContextActionSaveNetworkDiscovery);\r\n                _linkButtonContextActionSaveNetworkDiscovery.onclick = function () { return false; };\r\n            }\r\n\r\n            function onContextActionSaveNetworkDiscovery() {\r\n               // _linkButtonContextActionSaveNetworkDiscovery = $$('a.watGridSave')[0];\r\n               // alert('2:  ' + _linkButtonContextActionSaveNetworkDiscovery);\r\n                networkExt.genericPopup.openPopup(\"../UC/PopupGenericFrameWait.aspx\", 350, 300, true);\r\n\r\n                // #KEEP_WHEN_FQR2021\r\n                // __doPostBack(_linkButtonContextActionSaveNetworkDiscovery.id, '');\r\n                ");
            // GetPostBackEventReference turns the toolbar's GridSave link button into a client
            // postback call, so the server raises that button's postback event. It is written at
            // render time, and ToolBar1 already exists because the tree build assigned it.
            writer.Write(ClientScript.GetPostBackEventReference(ToolBar1.GetButton(ToolbarButtonType.GridSave).InternalLinkButton, string.Empty));
            writer.Write(";\r\n            }\r\n        });\r\n\r\n        //]]>\r\n    </script>\r\n\r\n");
        }

        [DebuggerNonUserCode]
        private uc_subtabmenunetworks_ascx __BuildControlSubtabMenuNetworks1()
        {
            uc_subtabmenunetworks_ascx subtabMenu = new uc_subtabmenunetworks_ascx();
            SubtabMenuNetworks1 = subtabMenu;
            subtabMenu.InitializeAsUserControl(Page);
            subtabMenu.ID = "SubtabMenuNetworks1";
            // Locks the networks subtab menu on this page, unlike the first discovery page, which
            // leaves IsLocked unset.
            subtabMenu.IsLocked = true;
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
        /// Registers seven templates by placeholder name, one more than the first page because of
        /// FilterArea; each name must match a ContentPlaceHolder ID in WorkingArea.master.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlTree(settings_networks_discover_02_aspx page)
        {
            page.MasterPageFile = "~/WorkingArea.master";
            InitializeCulture();
            AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent1)));
            AddContentTemplate("TopForm", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControltopForm)));
            AddContentTemplate("FilterArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent2)));
            AddContentTemplate("CssArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlCss1)));
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent3)));
            AddContentTemplate("SubtabsArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent4)));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent5)));
            // Six whitespace literals sit directly on the page between the content blocks; with a
            // master page nothing but whitespace may appear there.
            IParserAccessor parser = page;
            for (int i = 0; i < 6; i++)
            {
                parser.AddParsedSubObject(new LiteralControl("\r\n"));
            }
        }

        #endregion

        /// <summary>
        /// Same order as the first discovery page: the tree, then the dependencies, then request
        /// validation, which checks Form, QueryString and Cookies on their later reads.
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
        /// Constant per page type, distinct from the first discovery page's value.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -1200241631;
        }

        /// <summary>
        /// Passes each request for this URL straight to the base page handler.
        /// </summary>
        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
