/*
 * Lays out the user control at ~/UC/GenericText.ascx over the GenericText base class. Its sole
 * child is a Literal called litOutput, so the text placed in that Literal is all the control
 * renders. FrameworkInitialize starts the build, which makes the Literal, keeps a reference in
 * litOutput and adds it to the control.
 */
namespace ASP
{
    
    
    public class uc_generictext_ascx : Dalvato.Go.Presentation.Web.UC.GenericText {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_generictext_ascx() {
            // Storing the .ascx path lets relative paths be resolved from ~/UC. The static flag is
            // only set once, by the first instance created.
            this.AppRelativeVirtualPath = "~/UC/GenericText.ascx";
            if ((global::ASP.uc_generictext_ascx.@__initialized == false)) {
                global::ASP.uc_generictext_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Any profile that is not a DefaultProfile makes this cast throw
                // InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitOutput() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // The reference is kept in litOutput so the control's code can set the text without
            // searching Controls by ID.
            this.@litOutput = @__ctrl;
            @__ctrl.ID = "litOutput";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_generictext_ascx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControllitOutput();
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call must stay first; the tree build then adds the Literal as the first and
            // only entry in Controls.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
