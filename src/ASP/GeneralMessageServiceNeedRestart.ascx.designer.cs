namespace ASP {


    /// <summary>
    /// uc_generalmessageserviceneedrestart_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_generalmessageserviceneedrestart_ascx : global::Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart
    {

        private static bool @__initialized;

        /// <summary>
        /// uc_generalmessageserviceneedrestart_ascx constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_generalmessageserviceneedrestart_ascx()
        {
            this.AppRelativeVirtualPath = "~/UC/GeneralMessageServiceNeedRestart.ascx";
            if ((global::ASP.uc_generalmessageserviceneedrestart_ascx.@__initialized == false))
            {
                global::ASP.uc_generalmessageserviceneedrestart_ascx.@__initialized = true;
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
        private global::System.Web.UI.WebControls.Literal __BuildControllitJsStartupParameters()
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
            this.litJsStartupParameters = @__ctrl;
            @__ctrl.ID = "litJsStartupParameters";
            return @__ctrl;
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitMessage()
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
            this.litMessage = @__ctrl;
            @__ctrl.ID = "litMessage";
            return @__ctrl;
        }

        /// <summary>
        /// Build the control tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.uc_generalmessageserviceneedrestart_ascx __ctrl)
        {
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControllitJsStartupParameters();
            System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        //<![CDATA[\"\r\n\r\n             window.onbeforeunload = function (e) {\r\n                        if (typeof $userLeavingPageMessage != \'undefined\') {\r\n                            var srt = e.srcElement.activeElement.tagName;\r\n                            var isInput = srt.indexOf(\"INPUT\") != -1;\r\n                            var className = e.srcElement.activeElement.className;\r\n\r\n                            // button with the prefix wat don\'t show message\r\n                            var isWatClass =  className.indexOf(\"wat\") != -1;\r\n\r\n                            if (!isInput && !isWatClass) {\r\n                                return $userLeavingPageMessage; // stackoverflow.com/questions/276660\r\n                            }\r\n                        }\r\n             };\r\n     \r\n     //]]>\r\n    </script>\r\n\r\n"));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.__BuildControllitMessage();
            System.Web.UI.IParserAccessor @__parser1 = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl2);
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
