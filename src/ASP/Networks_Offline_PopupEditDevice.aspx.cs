/*
 * Builds the server control tree for a popup settings page and places it in five named content
 * areas of the master page "~/WorkingArea.master". The first constructed instance records a list
 * of file dependencies in static fields, and every later instance reuses that list.
 * FrameworkInitialize then builds the tree, attaches the dependencies and turns on request
 * validation. Each content-area method interleaves fixed HTML literals with controls made by
 * Build* methods. Each of those methods stores its new control in an inherited field and, for most
 * buttons, wires a Click handler.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using UC = Dalvato.Go.Presentation.Web.UC;

namespace ASP
{
    /// <summary>
    /// Page logic comes from the base class. IRequiresSessionState gives the request read and write
    /// access to session state, and IHttpHandler lets the runtime dispatch requests straight to
    /// this class.
    /// </summary>
    public class settings_networks_offline_popupeditdevice_aspx : Dalvato.Go.Presentation.Web.Settings.Networks_Offline_PopupEditDevice, IRequiresSessionState, IHttpHandler
    {
        #region members

        /// <summary>
        /// Shared by all instances of this page type. It becomes true after the first constructor
        /// has computed fileDependencies, so later instances skip that work.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// Wrapped dependency list, computed once and handed to AddWrappedFileDependencies on every
        /// request.
        /// </summary>
        private static object fileDependencies;

        /// <summary>
        /// Casts the context profile, so an InvalidCastException is thrown if the configured
        /// profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        => (DefaultProfile)Context.Profile;

        /// <summary>
        /// Casts the running application instance in the same way, so a different application type
        /// throws on access.
        /// </summary>
        protected global_asax ApplicationInstance
        => (global_asax)Context.ApplicationInstance;

        #endregion

        #region ctor

        /// <summary>
        /// Every instance sets its virtual path, but only the first construction builds the
        /// dependency list.
        /// </summary>
        public settings_networks_offline_popupeditdevice_aspx()
        {
            AppRelativeVirtualPath = "~/Settings/Networks_Offline_PopupEditDevice.aspx";
            if (!initialized)
            {
                // App-relative paths that include the page's own file and its master page.
                string[] dependencies = new string[]
                {
                    "~/UC/NetworkGridControl.ascx",
                    "~/UC/GenericText.ascx",
                    "~/UC/GeneralMessage.ascx",
                    "~/UC/GenericCheckBox.ascx",
                    "~/UC/GenericContainer.ascx",
                    "~/UC/GenericSelect.ascx",
                    "~/UC/MngLevSub.ascx",
                    "~/Settings/Networks_Offline_PopupEditDevice.aspx",
                    "~/UC/GenericGrid.ascx",
                    "~/WorkingArea.master",
                    "~/UC/PageTitle.ascx",
                    "~/UC/WebApiStats.ascx",
                    "~/UC/GenericTextArea.ascx",
                    "~/UC/GenericTextBox.ascx",
                    "~/UC/NetworkFilter.ascx"
                };
                // Converts the paths into the form that AddWrappedFileDependencies later accepts
                // in FrameworkInitialize.
                fileDependencies = GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }

        #endregion

        #region helpers

        /// <summary>
        /// AddParsedSubObject appends to the container's children, so the order of AddLiteral and
        /// AddControl calls is the rendered order.
        /// </summary>
        private static void AddLiteral(Control container, string text)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(text));
        }

        /// <summary>
        /// Appends an already built control with no further setup; any initialisation must be done
        /// before this call.
        /// </summary>
        private static void AddControl(Control container, Control child)
        {
            ((IParserAccessor)container).AddParsedSubObject(child);
        }

        /// <summary>
        /// TemplateControl is set before ApplyStyleSheetSkin so the skin is resolved against this
        /// page's style sheet theme. The ID is assigned last.
        /// </summary>
        private void InitializeSkinnedControl(Control control, string id)
        {
            control.TemplateControl = this;
            control.ApplyStyleSheetSkin(this);
            control.ID = id;
        }

        #endregion

        #region control builders

        /// <summary>
        /// Like every builder here, this assigns the new control to an inherited field before
        /// returning it, so base-class code can reach it through that field once the tree exists.
        /// </summary>
        private Label BuildLabelWaitMessage()
        {
            Label label = new Label();
            LabelWaitMessage = label;
            InitializeSkinnedControl(label, "LabelWaitMessage");
            return label;
        }

        /// <summary>
        /// The rendered ID equals the server ID because ClientIDMode is Static, so page script can
        /// find this button by "LinkButtonApplyValuesToDevice".
        /// </summary>
        private UC.LinkButton BuildLinkButtonApplyValuesToDevice()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonApplyValuesToDevice = button;
            InitializeSkinnedControl(button, "LinkButtonApplyValuesToDevice");
            button.CssClass = "watGenericSave";
            // Removing before adding keeps exactly one subscription of the handler, even if the
            // same button is wired twice.
            button.Click -= LinkButtonApplyValuesToDevice_Click;
            button.Click += LinkButtonApplyValuesToDevice_Click;
            return button;
        }

        /// <summary>
        /// No Click handler is wired here, unlike the apply, save and delete buttons.
        /// </summary>
        private UC.LinkButton BuildLinkButtonGotoSaveTemplateMode()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonGotoSaveTemplateMode = button;
            InitializeSkinnedControl(button, "LinkButtonGotoSaveTemplateMode");
            button.CssClass = "watGenericEdit";
            return button;
        }

        private UC.LinkButton BuildLinkButtonSaveNewTemplate()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonSaveNewTemplate = button;
            InitializeSkinnedControl(button, "LinkButtonSaveNewTemplate");
            button.CssClass = "watGenericSave";
            button.Click -= LinkButtonSaveNewTemplate_Click;
            button.Click += LinkButtonSaveNewTemplate_Click;
            return button;
        }

        private UC.LinkButton BuildLinkButtonSaveTemplate()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonSaveTemplate = button;
            InitializeSkinnedControl(button, "LinkButtonSaveTemplate");
            button.CssClass = "watGenericSave";
            button.Click -= LinkButtonSaveTemplate_Click;
            button.Click += LinkButtonSaveTemplate_Click;
            return button;
        }

        private UC.LinkButton BuildLinkButtonDeleteTemplate()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonDeleteTemplate = button;
            InitializeSkinnedControl(button, "LinkButtonDeleteTemplate");
            button.CssClass = "watGenericDelete";
            button.Click -= LinkButtonDeleteTemplate_Click;
            button.Click += LinkButtonDeleteTemplate_Click;
            return button;
        }

        /// <summary>
        /// Like LinkButtonGotoSaveTemplateMode, this button gets a CSS class but no Click handler.
        /// </summary>
        private UC.LinkButton BuildLinkButtonCancel()
        {
            UC.LinkButton button = new UC.LinkButton();
            LinkButtonCancel = button;
            InitializeSkinnedControl(button, "LinkButtonCancel");
            button.CssClass = "watGenericUndo";
            return button;
        }

        /// <summary>
        /// The field and the ID are both "ilbClose", not a name that follows the method name.
        /// </summary>
        private UC.LinkButton BuildButtonClose()
        {
            UC.LinkButton button = new UC.LinkButton();
            ilbClose = button;
            InitializeSkinnedControl(button, "ilbClose");
            button.CssClass = "watPopupClose";
            button.Click -= ilbClose_Click;
            button.Click += ilbClose_Click;
            return button;
        }

        /// <summary>
        /// A Literal gets TemplateControl and an ID but no skin, because ApplyStyleSheetSkin is not
        /// called for it.
        /// </summary>
        private Literal BuildLiteralJsStartupData()
        {
            Literal literal = new Literal();
            LiteralJsStartupData = literal;
            literal.TemplateControl = this;
            literal.ID = "LiteralJsStartupData";
            return literal;
        }

        private Label BuildLabelForTemplateSelection()
        {
            Label label = new Label();
            LabelForTemplateSelection = label;
            InitializeSkinnedControl(label, "LabelForTemplateSelection");
            return label;
        }

        /// <summary>
        /// User controls are bound to the owning Page through InitializeAsUserControl rather than
        /// InitializeSkinnedControl, and get their ID afterwards.
        /// </summary>
        private uc_networkfilter_ascx BuildNetworkFilter1()
        {
            uc_networkfilter_ascx filter = new uc_networkfilter_ascx();
            NetworkFilter1 = filter;
            filter.InitializeAsUserControl(Page);
            filter.ID = "NetworkFilter1";
            return filter;
        }

        private uc_generalmessage_ascx BuildGeneralMessage1()
        {
            uc_generalmessage_ascx message = new uc_generalmessage_ascx();
            GeneralMessage1 = message;
            message.InitializeAsUserControl(Page);
            message.ID = "GeneralMessage1";
            // The message control starts with the Info type. Anything shown in it is set
            // elsewhere.
            message.Type = UC.GeneralMessageType.Info;
            return message;
        }

        private uc_networkgridcontrol_ascx BuildNetworksGrid1()
        {
            uc_networkgridcontrol_ascx grid = new uc_networkgridcontrol_ascx();
            NetworksGrid1 = grid;
            grid.InitializeAsUserControl(Page);
            grid.ID = "NetworksGrid1";
            return grid;
        }

        private Label BuildLabelForTemplateName()
        {
            Label label = new Label();
            LabelForTemplateName = label;
            InitializeSkinnedControl(label, "LabelForTemplateName");
            return label;
        }

        private TextBox BuildTextboxTemplateName()
        {
            TextBox textBox = new TextBox();
            TextboxTemplateName = textBox;
            InitializeSkinnedControl(textBox, "TextboxTemplateName");
            return textBox;
        }

        private Label BuildLabelTemplateToUpdateColumnHeader()
        {
            Label label = new Label();
            LabelTemplateToUpdateColumnHeader = label;
            InitializeSkinnedControl(label, "LabelTemplateToUpdateColumnHeader");
            return label;
        }

        private uc_pagetitle_ascx BuildPageTitle1()
        {
            uc_pagetitle_ascx title = new uc_pagetitle_ascx();
            PageTitle1 = title;
            title.InitializeAsUserControl(Page);
            title.ID = "PageTitle1";
            return title;
        }

        #endregion

        #region content areas

        /// <summary>
        /// Each content-area method receives the container for one master-page placeholder. This
        /// one only emits a script include.
        /// </summary>
        private void BuildScriptArea(Control container)
        {
            AddLiteral(container, "\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/popupEditDevice.js\"></script> \r\n");
        }

        private void BuildCssArea(Control container)
        {
            AddLiteral(container, " \r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/popupEditDevice.css\" />\r\n");
        }

        /// <summary>
        /// Emits a wrapper div, a wait panel with a progress image and a label, then seven link
        /// buttons. They appear in this order: apply, go to save mode, save new, save, delete,
        /// cancel, close.
        /// </summary>
        private void BuildToolbarArea(Control container)
        {
            AddLiteral(container, "\r\n    \r\n    <!-- a script in televis.js detects this tag and ignore the separate-page state of this popup -->\r\n    <div id=\"pnlWrapperGenericPopup\" style=\"padding:0\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n\r\n    <table>\r\n    <tr>\r\n        <td class=\"goprev\"></td>\r\n        <td class=\"dosome\">\r\n           <table id=\"PanelWaitMessage\">\r\n               <tr>\r\n                    <td><img src=\"../media/img/Common/Ajax/Progress1.gif\" alt=\"\" /></td>\r\n                    <td style=\"text-align:left\"><h4 id=\"HeaderLabelWaitMessage\">");
            // The label sits inside the h4 "HeaderLabelWaitMessage". The literal before and the
            // one after it each hold half of the surrounding tags, so they must be edited as a
            // pair.
            AddControl(container, BuildLabelWaitMessage());
            AddLiteral(container, "</h4></td>\r\n               </tr>\r\n           </table>\r\n            ");
            AddControl(container, BuildLinkButtonApplyValuesToDevice());
            AddLiteral(container, " \r\n            ");
            AddControl(container, BuildLinkButtonGotoSaveTemplateMode());
            AddLiteral(container, "\r\n            ");
            AddControl(container, BuildLinkButtonSaveNewTemplate());
            AddLiteral(container, "\r\n            ");
            AddControl(container, BuildLinkButtonSaveTemplate());
            AddLiteral(container, "\r\n            ");
            AddControl(container, BuildLinkButtonDeleteTemplate());
            AddLiteral(container, "\r\n            ");
            AddControl(container, BuildLinkButtonCancel());
            AddLiteral(container, "\r\n            ");
            AddControl(container, BuildButtonClose());
            AddLiteral(container, "\r\n        </td>\r\n        <td class=\"gonext\"></td>\r\n    </tr>\r\n</table>\r\n\r\n");
        }

        /// <summary>
        /// Emits the startup-data literal, an inline script that calls
        /// networkExt.gridExtEditDevice.initialize on domready, a hidden checkbox, the
        /// template-selection row, the message and grid, the template-name input and a table of
        /// templates.
        /// </summary>
        private void BuildContentArea(Control container)
        {
            AddLiteral(container, "\r\n\r\n     ");
            AddControl(container, BuildLiteralJsStartupData());
            // Elements such as "selectTemplate" and "tableTemplateToUpdateSelectionBody" are
            // emitted empty, and nothing in this class fills them.
            AddLiteral(container, "\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n       //<![CDATA[\r\n\r\n            window.addEvent('domready', function () {\r\n                networkExt.gridExtEditDevice.initialize();\r\n            });\r\n\r\n       //]]>\r\n     </script>\r\n\r\n    <!-- invisible control only for storing client side ui state -->\r\n    <input type=\"checkbox\" style=\"display:none\" id=\"chkTemplateSaveMode\" />\r\n\r\n    <div id=\"inputAreaTemplateSelection\" class=\"inputArea\">\r\n            <table style=\"display:inline-block\">\r\n            <tr>\r\n                <td style=\"vertical-align:middle\">");
            AddControl(container, BuildLabelForTemplateSelection());
            // The network filter control is placed inside the "filter-container" cell, next to the
            // template select.
            AddLiteral(container, "</td>\r\n                <td>\r\n                    <select id=\"selectTemplate\">\r\n\r\n                    </select>\r\n                </td>\r\n                <td class=\"filter-container\">\r\n                    ");
            AddControl(container, BuildNetworkFilter1());
            AddLiteral(container, "\r\n                </td>\r\n            </tr>\r\n        </table>\r\n     </div>\r\n\r\n    <div id=\"scrollableContentGrid\" class=\"scrollableContent\">\r\n\r\n        ");
            AddControl(container, BuildGeneralMessage1());
            AddLiteral(container, "\r\n\r\n        ");
            AddControl(container, BuildNetworksGrid1());
            // The name textbox is built between two literals that open and close its table cell.
            AddLiteral(container, "\r\n\r\n    </div>\r\n\r\n    <div id=\"inputAreaNewTemplateToSaveName\" class=\"inputArea\">\r\n        <table id=\"new-config-section\" style=\"display:inline-block;margin:30px\">\r\n            <tr>\r\n                <td style=\"vertical-align:middle\">");
            AddControl(container, BuildLabelForTemplateName());
            AddLiteral(container, "</td>\r\n                <td>\r\n                    ");
            AddControl(container, BuildTextboxTemplateName());
            AddLiteral(container, "\r\n                </td>\r\n                <td>\r\n                    <input type=\"button\" id=\"InputClearTemplateName\" name=\"InputClearTemplateName\"  value=\"\" title=\"Clear\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n\r\n    <div id=\"scrollableContentTemplateToModifySelection\" class=\"scrollableContent\">\r\n        <table cellpadding=\"0\" cellspacing=\"0\" id=\"tableTemplateToUpdateSelection\"> \r\n            <thead>\r\n                <tr>\r\n                    <th>\r\n                        ");
            AddControl(container, BuildLabelTemplateToUpdateColumnHeader());
            AddLiteral(container, "\r\n                    </th>\r\n                </tr>\r\n            </thead>\r\n            <tbody id=\"tableTemplateToUpdateSelectionBody\">\r\n                \r\n            </tbody>\r\n        </table>\r\n    </div>\r\n\r\n");
        }

        /// <summary>
        /// Wraps the page title control in whitespace literals inside the title placeholder.
        /// </summary>
        private void BuildPageTitleArea(Control container)
        {
            AddLiteral(container, "\r\n    ");
            AddControl(container, BuildPageTitle1());
            AddLiteral(container, "\r\n");
        }

        /// <summary>
        /// Configures the page before registering the templates, because the master page file and
        /// the ID mode must be known when the master builds them.
        /// </summary>
        private void BuildControlTree(settings_networks_offline_popupeditdevice_aspx page)
        {
            page.MasterPageFile = "~/WorkingArea.master";
            // With Static mode, rendered element IDs equal the server IDs assigned by the
            // builders, which the markup and scripts rely on.
            page.ClientIDMode = ClientIDMode.Static;
            // Turns off event validation for postbacks to this page.
            page.EnableEventValidation = false;
            // Culture is initialised before any content template is registered.
            InitializeCulture();
            // AddContentTemplate maps a builder to a master-page placeholder name. The builder
            // methods run when the master instantiates the templates, not at this point.
            AddContentTemplate("ScriptArea", new CompiledTemplateBuilder(BuildScriptArea));
            AddContentTemplate("CssArea", new CompiledTemplateBuilder(BuildCssArea));
            AddContentTemplate("ToolbarArea", new CompiledTemplateBuilder(BuildToolbarArea));
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(BuildContentArea));
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(BuildPageTitleArea));
            // These whitespace literals go directly into the page's own child collection, outside
            // any content area.
            AddLiteral(page, "\r\n\r\n");
            AddLiteral(page, " \r\n\r\n");
            AddLiteral(page, "\r\n\r\n");
            AddLiteral(page, "\r\n\r\n\r\n\r\n");
        }

        #endregion

        #region page overrides

        /// <summary>
        /// Order matters: base set-up first, then the control tree, then the dependencies, and
        /// finally input validation.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // Attaches the dependency list that was computed once in the first constructor.
            AddWrappedFileDependencies(fileDependencies);
            // ValidateInput marks Form, QueryString and Cookies for validation, which runs when
            // those collections are first read.
            Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant, so every instance and every request reports the same value.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1088478260;
        }

        /// <summary>
        /// Only delegates to the base page, whose processing runs the page lifecycle, including
        /// FrameworkInitialize.
        /// </summary>
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

        #endregion
    }
}
