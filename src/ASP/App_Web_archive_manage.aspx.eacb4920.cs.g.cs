namespace ASP {
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    public class settings_archive_manage_aspx : Dalvato.Go.Presentation.Web.Settings.Archive_Manage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_archive_manage_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Settings/Archive_Manage.aspx";
            if ((ASP.settings_archive_manage_aspx.@__initialized == false)) {
                dependencies = new string[12];
                dependencies[0] = "~/UC/GeneralMessage.ascx";
                dependencies[1] = "~/UC/PopupStartStop.ascx";
                dependencies[2] = "~/UC/ToolBar.ascx";
                dependencies[3] = "~/UC/MngLevSub.ascx";
                dependencies[4] = "~/UC/PageTitle.ascx";
                dependencies[5] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[6] = "~/WorkingArea.master";
                dependencies[7] = "~/Settings/Archive_Manage.aspx";
                dependencies[8] = "~/UC/WebApiStats.ascx";
                dependencies[9] = "~/UC/SubtabItem.ascx";
                dependencies[10] = "~/UC/SubtabMenuArchive.ascx";
                dependencies[11] = "~/UC/MenuGeneral.ascx";
                ASP.settings_archive_manage_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.settings_archive_manage_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.UC.uc_toolbar_ascx @__BuildControlToolBar1() {
            ASP.UC.uc_toolbar_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.UC.uc_toolbar_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.UC.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new ASP.UC.uc_toolbar_ascx();
            }
            
            this.ToolBar1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            @__ctrl.PageEditCommandsVisible = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.UC.uc_toolbar_ascx @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlmodalPopupCSSLink() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            this.modalPopupCSSLink = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlCss1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControlmodalPopupCSSLink();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.UC.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            ASP.UC.uc_generalmessage_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.UC.uc_generalmessage_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.UC.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new ASP.UC.uc_generalmessage_ascx();
            }
            
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControllistTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.listTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "listTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitListContent() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            this.litListContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litListContent";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.UC.uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            ASP.UC.uc_genericclientserverconnector_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.UC.uc_genericclientserverconnector_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.UC.uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new ASP.UC.uc_genericclientserverconnector_ascx();
            }
            
            this.GenericClientServerConnector1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControldetailTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.detailTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "detailTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControllitDetailContent() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Literal();
            }
            
            this.litDetailContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDetailContent";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\t\twindow.addEve" +
                        "nt(\'domready\',function() {\r\n\t\t\t\tvar myClientDataEntry = new clientDataEnt" +
                        "ry(\'list\');\r\n\r\n\t\t\t\t// set behaviour of boxArchiveControlDetail\r\n\t\t\t\t//\r" +
                        "\n\t\t\t\tvar mtable = document.getElement(\'table#tableArchiveControlList\');\r" +
                        "\n\t\t        var aset   = document.getElements(\'a.defBehaviour\', mtable);\r\n" +
                        "\r\n\t\t        aset.each(function(aobj) {\r\n\t\t            var aobjp = aobj.getPa" +
                        "rent(); //td\r\n\r\n\t\t            if (aobjp.className.match(\'displayText\')) {\r" +
                        "\n\t\t                aobj.addEvent(\'click\', function() {\r\n\t\t                " +
                        "    document.getElements(\'table.tblSuggestText\', \'blockquote#boxArchiveContro" +
                        "lDetail\').each(function(tst) {\r\n                                tst.setSty" +
                        "le(\'display\', \'none\');\r\n                            });\r\n\t\t                " +
                        "    document.getElements(\'table.tblDetailsText\', \'blockquote#boxArchiveControlD" +
                        "etail\').each(function(ttx) {\r\n\t\t                        ttx.setStyle(\'display\'" +
                        ", \'block\');\r\n\t\t                        document.getElement(\'input#decValue\')" +
                        ".removeClass(\'constantState\');\r\n\t\t                    });\r\n\t\t                " +
                        "    document.getElements(\'table.tblDetailsAction\', \'blockquote#boxArchiveControlD" +
                        "etail\').each(function(toa) {\r\n\t\t                        toa.setStyle(\'display\'" +
                        ", \'none\');\r\n\t\t                    });\r\n\t\t                });\r\n\t\t            } e" +
                        "lse {\r\n\t\t                aobj.addEvent(\'click\', function() {\r\n\t\t              " +
                        "      document.getElements(\'table.tblSuggestText\', \'blockquote#boxArchiveControlD" +
                        "etail\').each(function(tst) {\r\n                                tst.setStyle(" +
                        "\'display\', \'none\');\r\n                            });\r\n                 " +
                        "           document.getElements(\'table.tblDetailsText\', \'blockquote#boxArchiveContr" +
                        "olDetail\').each(function(ttx) {\r\n\t\t                        ttx.setStyle(\'displa" +
                        "y\', \'block\');\r\n\t\t                        document.getElement(\'input#decValue\'" +
                        ").addClass(\'constantState\');\r\n\t\t                    });\r\n\t\t                   " +
                        " document.getElements(\'table.tblDetailsAction\', \'blockquote#boxArchiveControlDeta" +
                        "il\').each(function(toa) {\r\n\t\t                        toa.setStyle(\'display\', \'" +
                        "block\');\r\n\t\t                    });\r\n\t\t                });\r\n\t\t            }\r\n\t" +
                        "\t        });\r\n\t\t        //\r\n\r\n\t\t        // set coherent information to rad" +
                        "io submit\r\n\t\t       // Quick\r\n\t\t        //\r\n\t            document.getElement" +
                        "s(\'select#decQuickSel\', \'table.tblDetailsAction\').each(function(rqq) {\r\n\t        " +
                        "        rqq.addEvent(\'change\', function() {\r\n\t                    $(\'radioCopyTo\'" +
                        ").checked = true;\r\n\t                });\r\n\t            });\r\n\t\t        //\r\n\t\t" +
                        "\t});\r\n    </script>\r\n    "));
            ASP.UC.uc_generalmessage_ascx @__ctrl1 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"boxSettingsArchiveManage\">\r\n        <table class=\"wkaData" +
                        "Entry\">\r\n            <tr>\r\n                <td class=\"wdeRecordList\">\r\n       " +
                        "             <blockquote id=\"boxArchiveManageList\" class=\"list\">\r\n           " +
                        "             "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControllistTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControllitListContent();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n              " +
                        "  <td class=\"wdeRecordDetail\">\r\n                    "));
            ASP.UC.uc_genericclientserverconnector_ascx @__ctrl4 = this.@__BuildControlGenericClientServerConnector1();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxArchiveManageDetail\" class=\"detai" +
                        "l\">\r\n                        "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5 = this.@__BuildControldetailTitle();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Literal @__ctrl6 = this.@__BuildControllitDetailContent();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                </td>\r\n            </tr>" +
                        "\r\n        </table>\r\n    </div>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.UC.uc_subtabmenuarchive_ascx @__BuildControlSubtabMenuArchive1() {
            ASP.UC.uc_subtabmenuarchive_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.UC.uc_subtabmenuarchive_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.UC.uc_subtabmenuarchive_ascx))));
            }
            else {
                @__ctrl = new ASP.UC.uc_subtabmenuarchive_ascx();
            }
            
            this.SubtabMenuArchive1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuArchive1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.UC.uc_subtabmenuarchive_ascx @__ctrl1 = this.@__BuildControlSubtabMenuArchive1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.UC.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            ASP.UC.uc_pagetitle_ascx @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((ASP.UC.uc_pagetitle_ascx)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(ASP.UC.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new ASP.UC.uc_pagetitle_ascx();
            }
            
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            ASP.UC.uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.settings_archive_manage_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlCss1)));
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent5)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.settings_archive_manage_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -490925494;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
