#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_mnglevsub_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_mnglevsub_ascx : Dalvato.Go.Presentation.Web.UC.MngLevSub {
        
        /// <summary>
        /// Static, so every instance in the application domain shares it; the first construction
        /// sets it to true and nothing here resets it.
        /// </summary>
        private static bool @__initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public uc_mnglevsub_ascx() {
            // Ties the instance to its markup file; the framework takes the template directory
            // from this path, so relative URLs resolve against ~/UC.
            this.AppRelativeVirtualPath = "~/UC/MngLevSub.ascx";
            if ((global::ASP.uc_mnglevsub_ascx.@__initialized == false)) {
                global::ASP.uc_mnglevsub_ascx.@__initialized = true;
            }
        }
        
        #line hidden
        /// <summary>Profile auto-generated property.</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Hard cast: a profile of any other type makes this getter throw
                // InvalidCastException instead of returning null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>ApplicationInstance auto-generated property.</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #region BuildControl Methods
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitMenuItem() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // If an object activator is registered, the Literal comes from that service provider;
            // otherwise a plain Literal is constructed.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 9 "~/UC/MngLevSub.ascx"
            this.litMenuItem = @__ctrl;

            #line default
            #line hidden
            
            #line 9 "~/UC/MngLevSub.ascx"
            @__ctrl.ID = "litMenuItem";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.uc_mnglevsub_ascx @__ctrl) {
            System.Web.UI.WebControls.Literal @__ctrl1;
            @__ctrl1 = this.@__BuildControllitMenuItem();
            
            #line 2 "~/UC/MngLevSub.ascx"
            // The user control ends up with this one child, so its output is whatever Text the
            // Literal holds at render time.
            @__ctrl.AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
        }
        #endregion

        /// <summary>Initialize the control framework.</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
