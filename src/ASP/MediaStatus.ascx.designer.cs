namespace ASP {


    /// <summary>
    /// uc_mediastatus_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_mediastatus_ascx : global::Dalvato.Go.Presentation.Web.UC.MediaStatus
    {

        private static bool @__initialized;

        /// <summary>
        /// uc_mediastatus_ascx constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_mediastatus_ascx()
        {
            this.AppRelativeVirtualPath = "~/UC/MediaStatus.ascx";
            if ((global::ASP.uc_mediastatus_ascx.@__initialized == false))
            {
                global::ASP.uc_mediastatus_ascx.@__initialized = true;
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
        private global::System.Web.UI.WebControls.Image __BuildControlmediumImage()
        {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.mediumImage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mediumImage";
            return @__ctrl;
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlmediumType()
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
            this.mediumType = @__ctrl;
            @__ctrl.ID = "mediumType";
            return @__ctrl;
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControlmediumName()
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
            this.mediumName = @__ctrl;
            @__ctrl.ID = "mediumName";
            return @__ctrl;
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Image __BuildControlmediumStatus()
        {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.mediumStatus = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mediumStatus";
            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.uc_mediastatus_ascx __ctrl)
        {
            __ctrl.EnableViewState = true;
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<tr>\r\n    <td style=\"text-align: center; width: 26px;\">\r\n        "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.__BuildControlmediumImage();
            System.Web.UI.IParserAccessor @__parser1 = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </td>\r\n    <td>\r\n        "));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControlmediumType();
            System.Web.UI.IParserAccessor @__parser2 = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser2.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </td>\r\n    <td>\r\n        "));
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.__BuildControlmediumName();
            System.Web.UI.IParserAccessor @__parser3 = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser3.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </td>\r\n    <td style=\"text-align: center; width: 26px;\">\r\n        "));
            global::System.Web.UI.WebControls.Image @__ctrl4 = this.__BuildControlmediumStatus();
            System.Web.UI.IParserAccessor @__parser4 = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser4.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </td>\r\n</tr>"));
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
