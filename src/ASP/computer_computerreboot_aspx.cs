/*
 * Builds the control tree of the computer reboot page and serves it through the standard page
 * pipeline. The tree uses a master file and registers two content templates that fill its
 * "ContentArea" and "PageTitleArea" placeholders. Construction records a shared list of file
 * dependencies once per type. FrameworkInitialize then builds the tree, attaches those
 * dependencies and turns on request validation. Each build method creates one control, stores it
 * in the page field of the same name, sets its ID and returns it so the caller can add it as a
 * child in markup order.
 */
namespace ASP
{
    /// <summary>
    ///This is used when the computer_computerreboot_aspx class is built.
    ///</summary>
    public class computer_computerreboot_aspx : Dalvato.Go.Presentation.Web.Computer.ComputerReboot, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so every instance of the page shares it: once it is true, later constructors
        /// skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized = false;

        /// <summary>
        /// Holds the wrapped dependency list built by the first constructed instance, shared by all
        /// later instances.
        /// </summary>
        private static object __fileDependencies;
    
        [System.Diagnostics.DebuggerNonUserCode()]
        public computer_computerreboot_aspx() {
            this.AppRelativeVirtualPath = "~/Computer/ComputerReboot.aspx";
            // Only the first construction fills the list; later ones reuse __fileDependencies as
            // it stands.
            if ((computer_computerreboot_aspx.__initialized == false)) {
                // Seven entries: the page file, the master file and five user-control files.
                string[] dependencies = new string[7];
                dependencies[0] = "~/Computer/ComputerReboot.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/GeneralMessage.ascx";
                computer_computerreboot_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                computer_computerreboot_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_generalmessage_ascx __BuildControlGeneralMessage1() {
            uc_generalmessage_ascx @__ctrl;
            // When an object activator is registered with the runtime, the control is requested
            // from it so it can supply the instance; otherwise the control is constructed
            // directly.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            // InitializeAsUserControl binds the user control to this page before it is added to
            // any parent.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlrebootTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.rebootTitle = @__ctrl;
            // Applies the page's stylesheet theme skin for Label before the ID is set.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "rebootTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlrebootButton() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.rebootButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "rebootButton";
            // Removing the handler before adding it leaves exactly one subscription even if this
            // method runs more than once, so one click calls rebootButton_OnClick once.
            @__ctrl.Click -= new System.EventHandler(this.rebootButton_OnClick);
            @__ctrl.Click += new System.EventHandler(this.rebootButton_OnClick);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlbqStartStopAcquisitions() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // The blockquote element is always created directly, without consulting the object
            // activator.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("blockquote");
            this.bqStartStopAcquisitions = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "bqStartStopAcquisitions";
            // Children are added in markup order: opening h5 text, the title label, closing h5
            // text, the reboot button, then an empty paragraph.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <h5>\r\n                            "));
            System.Web.UI.WebControls.Label __ctrl1 = this.__BuildControlrebootTitle();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        "));
            System.Web.UI.WebControls.Button __ctrl3 = this.__BuildControlrebootButton();
            @__parser.AddParsedSubObject(__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <p>\r\n                        </p>\r\n                    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    "));
            uc_generalmessage_ascx @__ctrl1 = this.__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div id=\"boxToolsStartStop\">\r\n        <table class=\"wrapper\" align=\"center\">\r\n            <tr>\r\n                <td id=\"boxToolsComputerReboot\">\r\n                    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2 = this.__BuildControlbqStartStopAcquisitions();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_pagetitle_ascx __BuildControlPageTitle1() {
            uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the container for "PageTitleArea" with the page title control alone.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            uc_pagetitle_ascx @__ctrl1 = this.__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(computer_computerreboot_aspx @__ctrl) {
            // The master file is set first, and each content template is keyed by the name of the
            // master placeholder it fills; a name that does not match a placeholder there would
            // leave that content unplaced.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            this.InitializeCulture();
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent3));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent5));
            // Beyond the content templates, the page itself gets only a single line break as a
            // literal child.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base initialization runs before the tree is built, then the shared dependencies
            // are attached to this instance.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(computer_computerreboot_aspx.__fileDependencies);
            // After this call, the request's form, query string and cookie values are checked for
            // potentially dangerous input when they are read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant rather than computing a hash, so the value is identical for
            // every instance and request.
            return 1094063442;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base Page pipeline, which runs the page lifecycle,
            // including FrameworkInitialize.
            base.ProcessRequest(context);
        }
    }
}
