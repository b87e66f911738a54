/*
 * Serves the Error.aspx page as an HTTP handler with session state. The constructor computes file
 * dependencies for the page and its message user control once, into static fields.
 * FrameworkInitialize then builds the control tree, registers those dependencies and validates
 * request input. The tree is inline CSS and markup that centres an animated heading, with the
 * message control inside it. Profile and ApplicationInstance cast the context's objects to typed
 * ones, and ProcessRequest passes straight to the base page.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP
{
    public class error_aspx : Dalvato.Go.Presentation.Web.Error, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        #region Generated Code
        
        /// <summary>
        /// Casts Context.Profile directly, so a profile of another type throws InvalidCastException
        /// when this property is read.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// A direct cast as well: reading this throws if the running application instance is not
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line 1 "~/Error.aspx"
        /// <summary>
        /// Uses HttpRuntime.WebObjectActivator when one is set, else plain construction. It stores
        /// the control in MessageControl1 before InitializeAsUserControl, binding it to this page
        /// under a fixed ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private uc_messagecontrol_ascx __BuildControlMessageControl1() {
            uc_messagecontrol_ascx ctrl;
            if (System.Web.HttpRuntime.WebObjectActivator != null) {
                ctrl = ((uc_messagecontrol_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(uc_messagecontrol_ascx))));
            }
            else {
                ctrl = new uc_messagecontrol_ascx();
            }
            this.MessageControl1 = ctrl;
            ctrl.InitializeAsUserControl(this.Page);
            ctrl.ID = "MessageControl1";
            return ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(error_aspx __ctrl) {
            // Culture is set up before any control is created, so controls built below see the
            // request's culture.
            this.InitializeCulture();

            #line 1 "~/Error.aspx"
__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<style>\r\n    *{\r\n        transition: all 0.6s;\r\n    }\r\n\r\n    html {\r\n        height: 100%;\r\n    }\r\n\r\n    body{\r\n        font-family: \'Roboto\', sans-serif;\r\n        color: #000000;\r\n        margin: 0;\r\n    }\r\n\r\n    #main{\r\n        display: table;\r\n        width: 100%;\r\n        height: 100vh;\r\n        text-align: center;\r\n    }\r\n\r\n    .fof{\r\n        display: table-cell;\r\n        vertical-align: middle;\r\n    }\r\n\r\n    .fof h1{\r\n        font-size: 50px;\r\n        display: inline-block;\r\n        padding-right: 12px;\r\n        animation: type .5s alternate infinite;\r\n    }\r\n\r\n    @keyframes type{\r\n        from{box-shadow: inset -3px 0px 0px #888;}\r\n        to{box-shadow: inset -3px 0px 0px transparent;}\r\n    }\r\n</style>\r\n<div id=\"main\">\r\n    <div class=\"fof\">\r\n        <h1>"));

            #line 10 "~/Error.aspx"
            // Must sit between the two literals, because the first ends inside an open h1 and the
            // second closes it, making the message the heading text.
            __ctrl.AddParsedSubObject(this.__BuildControlMessageControl1());

            #line default
            #line hidden
            
            #line 10 "~/Error.aspx"
__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(" </h1>\r\n    </div>\r\n</div>\r\n"));

            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built before dependencies are attached and before input validation is
            // switched on for later reads of request values.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // A fixed value, not one computed per instance.
            return 1886549666;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        #line default
        #line hidden

        #endregion
        
        private static bool __initialized;
        
        /// <summary>
        /// Shared by every instance; filled only by the first constructor run and read by
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        #line 1 "~/Error.aspx"
        [System.Diagnostics.DebuggerNonUserCode()]
        public error_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Error.aspx";
            // Once the flag is set, later instances skip this block and reuse the cached
            // dependency object.
            if ((error_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Error.aspx";
                dependencies[1] = "~/UC/MessageControl.ascx";
                error_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                error_aspx.__initialized = true;
            }
        }
    }
}
