/*
 * Sets up the parameters-invocation tools page on ParametersInvocation without adding any controls
 * of its own. The constructor wraps the page's own markup file as its only dependency, once per
 * type, and stores it in static fields. FrameworkInitialize runs the base setup, applies culture,
 * attaches that dependency and enables request validation. Rendering and request handling then
 * come from the base class.
 */
namespace ASP
{
    using Dalvato.Go.Frontend.Web.Tools;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// tools_parametersinvocation_aspx 的类
    /// </summary>
    public class tools_parametersinvocation_aspx : ParametersInvocation, IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Set once the single-entry dependency list is wrapped and shared by later instances.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// 构造函数。
        /// </summary>
        [DebuggerNonUserCode()]
        public tools_parametersinvocation_aspx() {
            this.AppRelativeVirtualPath = "~/Tools/ParametersInvocation.aspx";
            if ((global::ASP.tools_parametersinvocation_aspx.@__initialized == false)) {
                // The page markup is the only file listed.
                string[] dependencies = new string [1] {
                        "~/Tools/ParametersInvocation.aspx"};
                global::ASP.tools_parametersinvocation_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.tools_parametersinvocation_aspx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(@tools_parametersinvocation_aspx @__ctrl) {
            // Only the culture is set; no child controls, master page or content templates are
            // added.
            this.InitializeCulture();
        }
        
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.tools_parametersinvocation_aspx.@__fileDependencies);
            // Request collections are checked for unsafe-looking input when they are first read.
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            // Passes the request straight to the base handler.
            base.ProcessRequest(context);
        }
    }
}
