namespace ASP {


    /// <summary>
    /// uc_literalpagejsonstartupdata_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_literalpagejsonstartupdata_ascx : global::Dalvato.Go.Presentation.Web.UC.LiteralPageJsonStartupData
    {

        private static bool @__initialized;

        /// <summary>
        /// uc_literalpagejsonstartupdata_ascx constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_literalpagejsonstartupdata_ascx()
        {
            this.AppRelativeVirtualPath = "~/UC/LiteralPageJsonStartupData.ascx";
            if ((global::ASP.uc_literalpagejsonstartupdata_ascx.@__initialized == false))
            {
                global::ASP.uc_literalpagejsonstartupdata_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.uc_literalpagejsonstartupdata_ascx __ctrl)
        {
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}
