namespace ASP {


    /// <summary>
    /// uc_genericcheckbox_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_genericcheckbox_ascx : global::Dalvato.Go.Presentation.Web.UC.GenericCheckBox
    {

        private static bool @__initialized;

        /// <summary>
        /// uc_genericcheckbox_ascx constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_genericcheckbox_ascx()
        {
            this.AppRelativeVirtualPath = "~/UC/GenericCheckBox.ascx";
            if ((global::ASP.uc_genericcheckbox_ascx.@__initialized == false))
            {
                global::ASP.uc_genericcheckbox_ascx.@__initialized = true;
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
        private global::System.Web.UI.WebControls.Literal __BuildControllitOutput()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litOutput = @__ctrl;
            @__ctrl.ID = "litOutput";
            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.uc_genericcheckbox_ascx __ctrl)
        {
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControllitOutput();
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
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
