/*
 * Builds the accounts overview settings page on top of its base page class. The constructor
 * records the page, master and user-control files the page depends on, once per type.
 * FrameworkInitialize then builds the control tree, attaches those dependencies and switches on
 * request validation. The tree builder points the page at the working-area master and registers
 * three content templates. Their builder methods create the heading, the literal, the subtab menu
 * and the title control, and store each in a page field for the base class to fill.
 */
namespace ASP 
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mail;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// IRequiresSessionState gives the handler read-write session access, and IHttpHandler lets the
    /// runtime dispatch requests straight to this class.
    /// </summary>
    public class settings_accounts_view_aspx : Dalvato.Go.Presentation.Web.Settings.AccountsView, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Casts the request's profile to the typed profile class, so the getter throws
        /// InvalidCastException if the configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Casts the running application object to the application class; like Profile, a
        /// mismatched type makes the getter throw.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public settings_accounts_view_aspx()
        {
            this.AppRelativeVirtualPath = "~/Settings/Accounts_View.aspx";
            // The static flag lets only the first instance build the dependency list, and later
            // instances reuse the stored object. A change to any listed file, the page itself
            // included, invalidates the compiled page.
            if ((ASP.settings_accounts_view_aspx.@__initialized == false))
            {
                string[] dependencies = new string[8];
                dependencies[0] = "~/Settings/Accounts_View.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/SubtabItem.ascx";
                dependencies[7] = "~/UC/SubtabMenuAccounts.ascx";
                // Converts the virtual paths into the object form that FrameworkInitialize later
                // passes to AddWrappedFileDependencies for every request.
                ASP.settings_accounts_view_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_accounts_view_aspx.@__initialized = true;
            }
        }

        #region Generated Methods
        /// <summary>
        /// Creates the h5 heading with new rather than through WebObjectActivator, unlike the other
        /// controls here. The field assignment gives the base page a handle to set the heading's
        /// content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllistTitle()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");

            this.listTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "listTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControlLiteral1()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            // When an activator is registered, the control is resolved from it so a
            // dependency-injection container can supply the instance; otherwise it is constructed
            // directly.
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            // The field is set before the ID so the base class can reach the control.
            // TemplateControl ties the literal to this page rather than to the master that hosts
            // the content.
            this.Literal1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "Literal1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea. AddParsedSubObject appends in call order, so this sequence is the
        /// render order: opening markup, the heading, whitespace, Literal1, then the closing tags.
        /// That places both controls inside the boxAccountsOverview blockquote.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsAccountsOverview\">\r\n\r\n        <table class=\"wkaDataOverview\">\r\n " +
                        "           <tr>\r\n                <td>\r\n                    <blockquote id=" +
                        "\"boxAccountsOverview\">\r\n                        "));

            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.__BuildControllistTitle();

            __parser.AddParsedSubObject(@__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));

            System.Web.UI.WebControls.Literal @__ctrl3 = this.__BuildControlLiteral1();

            __parser.AddParsedSubObject(@__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n  " +
                        "      </table>\r\n    </div>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private uc_subtabmenuaccounts_ascx __BuildControlSubtabMenuAccounts1()
        {
            uc_subtabmenuaccounts_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new uc_subtabmenuaccounts_ascx();
            }
            else {
                @__ctrl = ((uc_subtabmenuaccounts_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenuaccounts_ascx))));
            }

            this.SubtabMenuAccounts1 = @__ctrl;
            // Lets the user control build its own child tree against this page before the caller
            // adds it to the template container.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuAccounts1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills SubtabsArea with only the accounts subtab menu, padded by whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            System.Web.UI.UserControl @__ctrl2 = this.__BuildControlSubtabMenuAccounts1();

            __parser.AddParsedSubObject(@__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        private uc_pagetitle_ascx __BuildControlPageTitle1()
        {
            uc_pagetitle_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new uc_pagetitle_ascx();
            }
            else {
                @__ctrl = ((uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }

            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills PageTitleArea with only the page title control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            System.Web.UI.UserControl @__ctrl2 = this.__BuildControlPageTitle1();

            __parser.AddParsedSubObject(@__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The master file is set before the templates are registered, and the templates are
        /// matched by name to the master's placeholders. Each builder method runs only when the
        /// master instantiates its template, so the fields it assigns stay null until then.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(settings_accounts_view_aspx __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __ctrl.MasterPageFile = "~/WorkingArea.master";

            // Invoked during tree construction, before any content template is instantiated, so a
            // culture chosen by the base class applies to the content built later.
            this.InitializeCulture();

            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Order matters: base initialization first, then the tree, so the master and templates
        /// exist before the dependencies are attached. Validation comes last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_accounts_view_aspx.@__fileDependencies);
            // After this call, reading Form, QueryString or Cookies values that look like markup
            // throws HttpRequestValidationException instead of returning them.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that the page framework reads as this page type's identity when
        /// handling view state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -2093188170;
        }
        
        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        #endregion
        
        /// <summary>
        /// Shared by every instance of this page type. The constructor sets it once the dependency
        /// list has been stored.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the first instance, and is read in every
        /// FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
    }
}
