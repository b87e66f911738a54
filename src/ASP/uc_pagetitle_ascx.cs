/*
 * Builds the child controls for the PageTitle user control, which the popup wait page in this
 * document places in its title area. FrameworkInitialize runs the base setup, then
 * __BuildControlTree creates one Literal with ID "litHtml". That Literal is stored in the
 * inherited litHtml field and added as the sole child. Profile and ApplicationInstance expose the
 * request's profile and application with typed casts.
 */
namespace ASP {
    using Dalvato.Go.Shared.Common;
    using Dalvato.Go.Shared.Constants;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Presentation.Web;
    using Dalvato.Go.Presentation.Web.Lab;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Shared.Cda;
    using Dalvato.Go.Presentation.Web.Fw;
    using Dalvato.Go.Presentation.Web.Model.Table;
    using Dalvato.Go.Presentation.Web.Model.DB.Fm;
    using Dalvato.Go.Presentation.Web.Model.DB.Fw;
    
    
    #line 1 "..\..\UC\PageTitle.ascx"
    public class uc_pagetitle_ascx : global::Dalvato.Go.Presentation.Web.UC.PageTitle {
        
        /// <summary>
        /// A static flag shared across instances. Only the first construction flips it to true, and
        /// no other member here reads it.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_pagetitle_ascx() {
            // The framework resolves relative URLs inside this control against this path.
            this.AppRelativeVirtualPath = "~/UC/PageTitle.ascx";
            if ((global::ASP.uc_pagetitle_ascx.@__initialized == false)) {
                global::ASP.uc_pagetitle_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // This throws InvalidCastException if the configured profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // This throws InvalidCastException if the application instance is not
                // ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitHtml() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // The activator, when present, supplies the Literal; without one, a plain new Literal
            // is used.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // Storing the Literal in litHtml before returning it lets base-class code set its Text
            // later in the lifecycle.
            this.litHtml = @__ctrl;
            #line 1 "..\..\UC\PageTitle.ascx"
            @__ctrl.ID = "litHtml";
            
            #line default
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_pagetitle_ascx @__ctrl) {
            // litHtml is the only child, so the rendered title is exactly the Literal's text.
            global::System.Web.UI.WebControls.Literal litHtml1 = this.@__BuildControllitHtml();
            #line 1 "..\..\UC\PageTitle.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(litHtml1);
            
            #line default
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs before the tree is built, so litHtml exists before any later
            // lifecycle code uses it.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
