/*
 * Builds the scheduler prints settings page on top of its base page class. The constructor records
 * the files the page depends on, once per type. FrameworkInitialize then builds the control tree,
 * attaches those dependencies and turns on request validation. The tree uses the working-area
 * master and registers three content templates. The main template emits a script that hides rows
 * with empty link spans, a script placeholder, a feedback message, a hidden loading box and a
 * titled table. The base class fills the table's literals through the fields each builder assigns.
 * The other two templates hold the scheduler subtab menu and the page title.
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
    /// Implements IRequiresSessionState for read-write session access during the request, and
    /// IHttpHandler so the runtime can dispatch to this class directly.
    /// </summary>
    public class settings_scheduler_prints_aspx : Dalvato.Go.Presentation.Web.Settings.Scheduler_Prints, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Casts the request's profile to the typed profile class, so a different configured
        /// profile type makes this getter throw InvalidCastException.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Casts the running application instance to the application class, and throws the same way
        /// if the types do not match.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Sets the page's own virtual path, then prepares the shared dependency list unless an
        /// earlier instance already did.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public settings_scheduler_prints_aspx()
        {
            this.AppRelativeVirtualPath = "~/Settings/Scheduler_Prints.aspx";
            // The static flag keeps the nine-path array from being rebuilt for every request,
            // because all instances share the wrapped result.
            if ((ASP.settings_scheduler_prints_aspx.@__initialized == false))
            {
                // Lists this page, its master and the user controls the page relies on. Editing
                // any of them invalidates the compiled page.
                string[] dependencies = new string[9];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/MngLevSub.ascx";
                dependencies[2] = "~/Settings/Scheduler_Prints.aspx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/WorkingArea.master";
                dependencies[5] = "~/UC/WebApiStats.ascx";
                dependencies[6] = "~/UC/SubtabMenuScheduler.ascx";
                dependencies[7] = "~/UC/SubtabItem.ascx";
                dependencies[8] = "~/UC/MenuGeneral.ascx";
                // Stores the wrapped form that FrameworkInitialize hands to
                // AddWrappedFileDependencies. The flag is set only after the store, so a reader
                // that sees it true also finds the list.
                ASP.settings_scheduler_prints_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_scheduler_prints_aspx.@__initialized = true;
            }
        }

        #region Generated Methods
        /// <summary>
        /// The field assignment lets the base class write script text into this literal. The
        /// literal renders right after the inline script block in ContentArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControljavaScriptPlaceHolder()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            // When WebObjectActivator is registered, the runtime resolves the literal from it so a
            // dependency-injection container can supply it; otherwise the literal is constructed
            // with new.
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            // The field is assigned before the ID, and TemplateControl binds the literal to this
            // page rather than to the master hosting the content.
            this.javaScriptPlaceHolder = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "javaScriptPlaceHolder";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the feedback message control. ExtraCssClass with the value actionfeedback is
        /// passed as a string attribute through IAttributeAccessor, not assigned to a typed
        /// property, so the control has to read that attribute itself to use the class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1()
        {
            uc_generalmessage_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new uc_generalmessage_ascx();
            }
            else {
                @__ctrl = ((uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }

            this.GeneralMessage1 = @__ctrl;
            // Lets the user control build its child controls against this page before the content
            // template adds it.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal that sits inside the fileLoader box, next to the progress image. The
        /// box starts hidden with display none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitLoadingInProgress()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            this.litLoadingInProgress = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litLoadingInProgress";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal that renders inside the h5 heading of the detail blockquote.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControlliteralBoxTitle()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            this.literalBoxTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "literalBoxTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal for the first table row, the header above the prints listing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitHeaderSchedulerPrints()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            this.litHeaderSchedulerPrints = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litHeaderSchedulerPrints";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the literal for the second table row, which holds the prints listing itself.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.WebControls.Literal __BuildControllitSchedulerPrints()
        {
            System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            else {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }

            this.litSchedulerPrints = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litSchedulerPrints";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea. AddParsedSubObject appends in call order, so the order of these calls
        /// is the page's render order. Moving a call moves its control relative to the surrounding
        /// static markup, which would break the h5, row and cell nesting the literals rely on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // On domready, the script visits every span with class spanLinkClass. If a span's
            // innerHTML is empty, it walks to the enclosing tr and sets display to none. For
            // example, a row whose link span rendered no text disappears, while a row with any
            // text stays visible. It relies on addEvent, getElements, each, getParent and setStyle
            // being present on the page.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\"\r\n" +
                        "        window.addEvent(\'domready\',function() {\r\n\r\n            document.getElem" +
                        "ents(\'span.spanLinkClass\').each(function(spn) {\r\n                if (spn.innerHT" +
                        "ML.length < 1) {\r\n                    var myTr = spn.getParent().getParent(\'tr" +
                        "\');\r\n                    myTr.setStyle(\'display\', \'none\');\r\n                }" +
                        "\r\n            });\r\n\r\n        });\r\n        //]]>\r\n    </script>\r\n\r\n    "));

            // The script placeholder comes after the static script, so any script the base class
            // writes into it sits later in the markup.
            System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControljavaScriptPlaceHolder();

            __parser.AddParsedSubObject(@__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            // The feedback message control comes before the loading box and the data table, so
            // messages render above both.
            System.Web.UI.UserControl @__ctrl3 = this.__BuildControlGeneralMessage1();

            __parser.AddParsedSubObject(@__ctrl3);
            // The fileLoader markup starts hidden, and this page's code shows no step that reveals
            // it.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <!-- ### WAIT-UPLOADING ### -->\r\n    <div id=\"fileLoader\" class=\"generalm" +
                        "essage updateprogress\" style=\"display: none;\">\r\n        <p>\r\n            <img " +
                        "src=\"/media/img/Common/Ajax/Progress3.gif\" alt=\"\" />\r\n            "));

            // The loading text follows the progress image inside the hidden box's paragraph.
            System.Web.UI.WebControls.Literal @__ctrl4 = this.__BuildControllitLoadingInProgress();

            __parser.AddParsedSubObject(@__ctrl4);
            // Opens the box div, the data-entry table and the detail blockquote, and leaves an h5
            // open for the title literal.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </p>\r\n    </div>\r\n    <div id=\"box\">\r\n        <table class=\"wkaData" +
                        "Entry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n       " +
                        "             <blockquote class=\"detail\">\r\n                        <h5>\r\n         " +
                        "                   "));

            // The title literal lands between the open h5 and the closing tag emitted next.
            System.Web.UI.WebControls.Literal @__ctrl5 = this.__BuildControlliteralBoxTitle();

            __parser.AddParsedSubObject(@__ctrl5);
            // Closes the heading and opens the inner table's first row and cell for the header
            // literal.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                            <" +
                        "tr>\r\n\r\n                                <td>\r\n                                    "));

            // The header literal fills the first inner cell. The markup that follows starts with
            // its closing td.
            System.Web.UI.WebControls.Literal @__ctrl6 = this.__BuildControllitHeaderSchedulerPrints();

            __parser.AddParsedSubObject(@__ctrl6);
            // Closes the header row and opens the second row and cell for the listing literal.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr>\r\n       " +
                        "                         <td>\r\n                                    "));

            // The listing literal fills the second inner cell. The spanLinkClass spans the script
            // checks must be rendered inside these rows for the row hiding to apply.
            System.Web.UI.WebControls.Literal @__ctrl7 = this.__BuildControllitSchedulerPrints();

            __parser.AddParsedSubObject(@__ctrl7);
            // Closes every element opened in this template, in reverse order.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                        </table>\r\n   " +
                        "                 </blockquote>\r\n                </td>\r\n            </tr>\r\n     " +
                        "   </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Creates the scheduler subtab menu control, using the same activator-or-new choice as the
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private uc_subtabmenuscheduler_ascx __BuildControlSubtabMenuScheduler1()
        {
            uc_subtabmenuscheduler_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator == null) {
                @__ctrl = new uc_subtabmenuscheduler_ascx();
            }
            else {
                @__ctrl = ((uc_subtabmenuscheduler_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_subtabmenuscheduler_ascx))));
            }

            this.SubtabMenuScheduler1 = @__ctrl;
            // Initializes the menu as a user control of this page so its own markup tree is built
            // before it is added to SubtabsArea.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuScheduler1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills SubtabsArea with only the scheduler subtab menu, padded by whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));

            System.Web.UI.UserControl @__ctrl2 = this.__BuildControlSubtabMenuScheduler1();

            __parser.AddParsedSubObject(@__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the page title control with the same activator-or-new choice, and exposes it
        /// through PageTitle1 for the base class.
        /// </summary>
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
        /// Wires the page to its master and registers the three content templates by placeholder
        /// name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(settings_scheduler_prints_aspx __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Set before the templates are registered, so their names are matched against this
            // master's content placeholders.
            __ctrl.MasterPageFile = "~/WorkingArea.master";

            // Invoked before any content template is instantiated, so a culture set by the base
            // class is in effect when the content is built.
            this.InitializeCulture();

            // Each builder method runs only when the master instantiates its template, so the
            // control fields it assigns are null before that point.
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs once per page instance before the request lifecycle begins.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // Base initialization must run before the tree is built, because the tree builder sets
            // MasterPageFile and adds templates on the initialized page.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the dependency list the constructor stored in the shared static.
            this.AddWrappedFileDependencies(ASP.settings_scheduler_prints_aspx.@__fileDependencies);
            // After this call, reading Form, QueryString or Cookies values that contain
            // markup-like input throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant that the page framework uses as this page type's identity when
        /// handling view state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            return -482375812;
        }
        
        /// <summary>
        /// Only forwards to the base handler, so the whole request lifecycle comes from the base
        /// page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        #endregion
        
        /// <summary>
        /// Shared by all instances of this page type. The constructor sets it after storing the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the first instance, and is read on every
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
    }
}
