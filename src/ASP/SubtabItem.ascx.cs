/*
 * Sets up the user control at ~/UC/SubtabItem.ascx on the SubtabItem base class, with a single
 * Literal, litMenuItem, as its entire content. Whatever that Literal is given is all the control
 * renders. FrameworkInitialize builds the content by creating the Literal, storing it in the field
 * and adding it as the only child.
 */
namespace ASP
{
    
    
    public class uc_subtabitem_ascx : Dalvato.Go.Presentation.Web.UC.SubtabItem {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_subtabitem_ascx() {
            // Each instance keeps its .ascx path for relative path resolution. The static flag
            // turns true on the first construction.
            this.AppRelativeVirtualPath = "~/UC/SubtabItem.ascx";
            if ((global::ASP.uc_subtabitem_ascx.@__initialized == false)) {
                global::ASP.uc_subtabitem_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitMenuItem() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // The Literal comes from the registered activator when there is one and from new
            // otherwise. A null from the activator would fail at the ID assignment.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litMenuItem = @__ctrl;
            @__ctrl.ID = "litMenuItem";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_subtabitem_ascx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControllitMenuItem();
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization comes first and the Literal is added afterward, making it the
            // first entry in Controls.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
