/*
 * Builds the child controls for the GenericTextBox user control. When the framework initializes
 * the control, FrameworkInitialize runs the base setup and then __BuildControlTree. That method
 * creates a single Literal with ID "litOutput", stores it in the inherited litOutput field and
 * adds it as the control's only child. Profile and ApplicationInstance give typed access to the
 * current request's profile and application object.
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
    
    
    #line 1 "..\..\UC\GenericTextBox.ascx"
    public class uc_generictextbox_ascx : global::Dalvato.Go.Presentation.Web.UC.GenericTextBox {
        
        /// <summary>
        /// Shared by every instance. The first constructor call sets it to true, and nothing else
        /// in this class reads it.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_generictextbox_ascx() {
            // Relative URLs used inside the control resolve against this app-relative path.
            this.AppRelativeVirtualPath = "~/UC/GenericTextBox.ascx";
            if ((global::ASP.uc_generictextbox_ascx.@__initialized == false)) {
                global::ASP.uc_generictextbox_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The cast assumes the context's profile is a DefaultProfile. Any other profile type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The cast assumes the running HttpApplication is the ASP.global_asax class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitOutput() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // If a WebObjectActivator is registered, the Literal is taken from it; otherwise it is
            // constructed directly.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // The field is assigned before the ID is set, so code in the base class can reach the
            // same instance through litOutput.
            this.litOutput = @__ctrl;
            #line 3 "..\..\UC\GenericTextBox.ascx"
            @__ctrl.ID = "litOutput";
            
            #line default
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_generictextbox_ascx @__ctrl) {
            // The Literal is the control's only child, so whatever text litOutput holds at render
            // time is the whole output.
            global::System.Web.UI.WebControls.Literal litOutput1 = this.@__BuildControllitOutput();
            #line 3 "..\..\UC\GenericTextBox.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(litOutput1);
            
            #line default
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, so the child exists before later lifecycle stages
            // such as Init and Load.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
