/*
 * Builds the server-side child controls of the GenericSelect user control on top of its
 * code-behind base class. FrameworkInitialize calls __BuildControlTree, which takes one Literal
 * from __BuildControllitOutput, keeps it in the inherited litOutput field and adds it as the
 * single child. With no surrounding markup, the control renders nothing but the text the
 * code-behind assigns to that Literal.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_genericselect_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ControlBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class uc_genericselect_ascx : global::Dalvato.Go.Presentation.Web.UC.GenericSelect {
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Cast on every read. A profile of another type throws InvalidCastException, and a
                // null Context.Profile yields null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Gives typed access to the running global_asax application object. An application
                // instance of a different type makes the cast throw.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Static, so every instance of this control type in the application domain shares this one
        /// flag.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_genericselect_ascx() {
            // Sets the markup path the framework uses to resolve relative URLs inside this
            // control, so they start from ~/UC/ and not from the page's folder.
            this.AppRelativeVirtualPath = "~/UC/GenericSelect.ascx";
            if ((global::ASP.uc_genericselect_ascx.@__initialized == false)) {
                global::ASP.uc_genericselect_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// __BuildControllitOutput() method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitOutput() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            // The Literal comes from WebObjectActivator when one is registered, and from its
            // constructor otherwise. A null or non-Literal result from the activator would fail at
            // the cast or at the ID assignment.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // Storing into the inherited field lets code-behind methods reach the exact instance
            // that ends up in the control tree.
            this.litOutput = @__ctrl;
            // The server ID litOutput is unique within this user control; the client id rendered
            // for it carries the naming container's prefix.
            @__ctrl.ID = "litOutput";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_genericselect_ascx @__ctrl) {
            global::System.Web.UI.WebControls.Literal @__ctrl1;
            @__ctrl1 = this.__BuildControllitOutput();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization comes first, then the child tree. litOutput is only assigned
            // inside __BuildControlTree.
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
