/*
 * Ties the page class for ~/Settings/Archive_Ajax.aspx to its virtual path and to the files it
 * depends on, then sets up its master page and culture when the framework initializes it. The
 * first instance builds the wrapped dependency list and stores it in static fields, and every
 * later instance reuses it. FrameworkInitialize then builds the control tree, attaches the stored
 * dependencies and turns on request validation, while ProcessRequest hands the request straight to
 * the base class.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class settings_archive_ajax_aspx : global::Dalvato.Go.Presentation.Web.Settings.Archive_Ajax, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor, so the dependency list is wrapped only once for
        /// the whole type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that FrameworkInitialize attaches to each instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_archive_ajax_aspx() {
            this.AppRelativeVirtualPath = "~/Settings/Archive_Ajax.aspx";
            if ((global::ASP.settings_archive_ajax_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/Settings/Archive_Ajax.aspx",
                        "~/UC/MenuGeneral.ascx",
                        "~/UC/MngLevSub.ascx",
                        "~/UC/PageTitle.ascx",
                        "~/UC/WebApiStats.ascx",
                        "~/WorkingArea.master"};
                // Until this static is filled, FrameworkInitialize would attach nothing, so the
                // constructor must run before it.
                global::ASP.settings_archive_ajax_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.settings_archive_ajax_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context profile is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_archive_ajax_aspx @__ctrl) {
            // The master page is set here, inside FrameworkInitialize, so it is in place before
            // any page lifecycle event runs.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            this.InitializeCulture();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.settings_archive_ajax_aspx.@__fileDependencies);
            // Marks the form, query string and cookie collections so they are validated when they
            // are later read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
