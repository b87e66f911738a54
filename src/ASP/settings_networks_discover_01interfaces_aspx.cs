/*
 * Builds the server-side control tree for a settings page that lists network interfaces and shows
 * an edit area and a test panel, placed inside the WorkingArea.master layout. FrameworkInitialize
 * drives the work. It sets the master page, registers four content templates, and records file
 * dependencies. Each template callback calls small builder methods that create one control each,
 * store it in the matching field inherited from the base class, set its properties and return it.
 * The caller then appends it to the parent in markup order. A static flag makes the dependency
 * list get built once per application domain and shared by later instances.
 */
#pragma warning disable 1591

namespace ASP
{
    /// <summary>
    /// settings_networks_discover_01interfaces_aspx
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class settings_networks_discover_01interfaces_aspx : global::Dalvato.Go.Presentation.Web.Settings.Networks_Discover_01Interfaces, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true after the first instance has built the shared dependency list. Later
        /// constructors see it and skip that work, so the list is computed once per application
        /// domain.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list made in the constructor. FrameworkInitialize reads it
        /// on every request, so it must be set before the first FrameworkInitialize call, which the
        /// constructor order ensures.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public settings_networks_discover_01interfaces_aspx() {
            // Sets the page's app-relative path on every instance. On the first instance only, it
            // also fills the shared dependency list.
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Settings/Networks_Discover_01Interfaces.aspx";
            // The flag is read and written without a lock, and the list is simply reassigned. If
            // two first instances overlap, each builds an equal list and the last assignment
            // remains.
            if ((global::ASP.settings_networks_discover_01interfaces_aspx.@__initialized == false)) {
                // The array length must match the number of entries assigned below. There are 18
                // entries, indices 0 to 17, so adding a user control to the markup means raising
                // the size and adding an index.
                dependencies = new string[18];
                dependencies[0] = "~/UC/GenericCheckBox.ascx";
                dependencies[1] = "~/UC/GenericClientServerConnector.ascx";
                dependencies[2] = "~/UC/GenericContainer.ascx";
                dependencies[3] = "~/UC/GeneralMessage.ascx";
                dependencies[4] = "~/UC/MngLevSub.ascx";
                dependencies[5] = "~/UC/GenericText.ascx";
                dependencies[6] = "~/UC/GenericSelect.ascx";
                dependencies[7] = "~/UC/ToolBar.ascx";
                dependencies[8] = "~/UC/SubtabItem.ascx";
                dependencies[9] = "~/UC/WebApiStats.ascx";
                dependencies[10] = "~/UC/PageTitle.ascx";
                dependencies[11] = "~/UC/GenericTextBox.ascx";
                dependencies[12] = "~/UC/MenuGeneral.ascx";
                dependencies[13] = "~/UC/SubtabMenuNetworks.ascx";
                dependencies[14] = "~/WorkingArea.master";
                dependencies[15] = "~/UC/GenericTextArea.ascx";
                // The page's own markup file is listed along with the master page and every user
                // control it uses, so a change to any of them counts as a dependency change.
                dependencies[16] = "~/Settings/Networks_Discover_01Interfaces.aspx";
                dependencies[17] = "~/UC/GenericGrid.ascx";
                // Converts the virtual paths into the wrapped form that AddWrappedFileDependencies
                // accepts later in FrameworkInitialize.
                global::ASP.settings_networks_discover_01interfaces_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so no instance sees the flag true while the
                // field is still null.
                global::ASP.settings_networks_discover_01interfaces_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed access to the current user's profile. The cast assumes the configured profile
        /// object is a DefaultProfile and throws InvalidCastException if it is not.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Typed access to the running application object, cast to the global_asax class. It fails
        /// in the same way if the application instance is of another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx @__BuildControlToolBar1() {
            global::ASP.uc_toolbar_ascx @__ctrl;
            // When a WebObjectActivator is registered, the control is taken from that service
            // provider, so dependency injection can supply it. Otherwise the control is
            // constructed directly. The cast throws if the provider returns another type.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            // The field is assigned before initialisation, so code-behind that reads ToolBar1 gets
            // the same instance that is added to the tree.
            this.ToolBar1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // The ID is set after InitializeAsUserControl has tied the control to the page. The
            // client ID the inline script relies on, ToolbarArea_ToolBar1_ilbEdit_ilbEdit, is
            // built from this ID and the ToolbarArea container.
            @__ctrl.ID = "ToolBar1";
            // Turns on the back button and both page-level and record-level edit commands on this
            // toolbar.
            @__ctrl.BackVisible = true;
            @__ctrl.PageEditCommandsVisible = true;
            @__ctrl.RecordEditCommandsVisible = true;
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::ASP.uc_toolbar_ascx @__ctrl1;
#line 3 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The literal controls carry the markup's whitespace. Keeping them keeps the rendered
            // output the same as the markup's layout.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlToolBar1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx @__BuildControlGeneralMessage1() {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            // After the ID, the control gets an ExtraCssClass attribute of "actionfeedback"
            // through IAttributeAccessor, so the value arrives as a string attribute rather than a
            // typed property set.
            @__ctrl.ID = "GeneralMessage1";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlListTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.ListTitle = @__ctrl;
            // Setting TemplateControl to this page makes relative paths and resource lookups
            // inside the control resolve against this page.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "ListTitle";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitList() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litList = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litList";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControlcolHardwareTypeLabel() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generictext_ascx();
            }
            this.colHardwareTypeLabel = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colHardwareTypeLabel";
            @__ctrl.FieldName = "HardwareTypeLabel";
            // This is the only column marked Selectable. The other three columns leave that
            // property at its default.
            @__ctrl.Selectable = true;
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControlcolAddress() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generictext_ascx();
            }
            this.colAddress = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colAddress";
            @__ctrl.FieldName = "Address";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControlcolProtocol() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generictext_ascx();
            }
            this.colProtocol = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colProtocol";
            @__ctrl.FieldName = "Protocol";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generictext_ascx @__BuildControlcolScanAdapterProfile() {
            global::ASP.uc_generictext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_generictext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generictext_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_generictext_ascx();
            }
            this.colScanAdapterProfile = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "colScanAdapterProfile";
            @__ctrl.FieldName = "ScanAdapterProfile";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericcontainer_ascx @__BuildControlGenericContainer1() {
            global::ASP.uc_genericcontainer_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_genericcontainer_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericcontainer_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_genericcontainer_ascx();
            }
            this.GenericContainer1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericContainer1";
            // Rows are identified by the "Id" field, and a row treated as disabled gets the
            // "disabled" CSS class. The header row is shown.
            @__ctrl.IdFieldName = "Id";
            @__ctrl.ShowHeader = true;
            @__ctrl.RowDisabledCssClass = "disabled";
            // Children are added through IParserAccessor in a fixed order: HardwareTypeLabel,
            // Address, Protocol, ScanAdapterProfile. Reordering these calls reorders the columns.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    "));
            global::ASP.uc_generictext_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlcolHardwareTypeLabel();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    "));
            global::ASP.uc_generictext_ascx @__ctrl2;
            @__ctrl2 = this.@__BuildControlcolAddress();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    "));
            global::ASP.uc_generictext_ascx @__ctrl3;
            @__ctrl3 = this.@__BuildControlcolProtocol();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                    "));
            global::ASP.uc_generictext_ascx @__ctrl4;
            @__ctrl4 = this.@__BuildControlcolScanAdapterProfile();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericgrid_ascx @__BuildControlgGridList() {
            global::ASP.uc_genericgrid_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_genericgrid_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericgrid_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_genericgrid_ascx();
            }
            this.gGridList = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "gGridList";
            @__ctrl.IsList = true;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                                "));
            global::ASP.uc_genericcontainer_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlGenericContainer1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            "));
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericclientserverconnector_ascx @__BuildControlGenericClientServerConnector1() {
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_genericclientserverconnector_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericclientserverconnector_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlDetailsTitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h5");
            this.DetailsTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "DetailsTitle";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "conn");
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitEdit() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litEdit = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litEdit";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControltestTitle() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "testTitle";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControltestResult() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.testResult = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "testResult";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnTest() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.btnTest = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The stylesheet skin is applied before the ID and handlers are set, so any property
            // set explicitly on this control afterwards takes precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnTest";
            // Removing the handler before adding it means the handler is attached exactly once,
            // even if this builder runs again on the same page instance, so one click never fires
            // btnTest_Click twice.
            @__ctrl.Click -= new global::System.EventHandler(this.btnTest_Click);
            @__ctrl.Click += new global::System.EventHandler(this.btnTest_Click);
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            global::ASP.uc_generalmessage_ascx @__ctrl1;
#line 7 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlGeneralMessage1();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The script runs on MooTools domready. It folds or unfolds three detail panels to
            // match the checked hardware-type radio, then sets decScanAdapterProfile. With
            // decHardwareType2 checked, ifcLanDets opens, the other two fold and the profile
            // becomes 3. With none checked, all fold and the profile becomes 7. It reruns on each
            // radio's click and change and on the toolbar's edit click, and it assumes every
            // referenced element ID exists.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div id=\"boxDiscoverManageInterface\">\r\n\r\n        <script language=\"JavaS" +
                    "cript\" type=\"text/JavaScript\">\r\n            window.addEvent(\'domready\', function" +
                    " () {\r\n                var myClientDataEntry = new clientDataEntry(\'list\');\r\n   " +
                    "             function update_kind_details_visibility() {\r\n                    " +
                    "$(\'ifcComDets\').conditionalClass(\'folded\', !$(\'decHardwareType1\').checked);\r\n   " +
                    "                 $(\'ifcLanDets\').conditionalClass(\'folded\', !$(\'decHardwareTyp" +
                    "e2\').checked);\r\n                    $(\'ifcMbDets\').conditionalClass(\'folded\', !" +
                    "$(\'decHardwareType3\').checked);\r\n\r\n                    if ($(\'decHardwareType1" +
                    "\').checked) {\r\n                        $(\'decScanAdapterProfile\').setFormElemen" +
                    "tValue(\'0\'); // BusAdapter\r\n                    }\r\n                    else if ($" +
                    "(\'decHardwareType2\').checked) {\r\n                        $(\'decScanAdapterProfile" +
                    "\').setFormElementValue(\'3\'); // LanAdapter\r\n                    }\r\n               " +
                    "     else if ($(\'decHardwareType3\').checked) {\r\n                        $(\'decScan" +
                    "AdapterProfile\').setFormElementValue(\'7\'); // EthernetAdapter\r\n                   " +
                    " }\r\n                    else\r\n                        $(\'decScanAdapterProfile\').set" +
                    "FormElementValue(\'7\');\r\n\r\n                }\r\n                update_kind_details" +
                    "_visibility();\r\n                $(\'decHardwareType1\').addEvent(\'click\', update_kin" +
                    "d_details_visibility);\r\n                $(\'decHardwareType2\').addEvent(\'click\', upda" +
                    "te_kind_details_visibility);\r\n                $(\'decHardwareType3\').addEvent(\'clic" +
                    "k\', update_kind_details_visibility);\r\n                $(\'decHardwareType1\').addE" +
                    "vent(\'change\', update_kind_details_visibility);\r\n                $(\'decHardwareTy" +
                    "pe2\').addEvent(\'change\', update_kind_details_visibility);\r\n                $(\'dec" +
                    "HardwareType3\').addEvent(\'change\', update_kind_details_visibility);\r\n             " +
                    "   $(\'ToolbarArea_ToolBar1_ilbEdit_ilbEdit\').addEvent(\'click\', update_kind_detail" +
                    "s_visibility);\r\n            });\r\n        </script>\r\n\r\n        <table class=\"wkaD" +
                    "ataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordList\">\r\n       " +
                    "             <blockquote id=\"boxInterfaceList\" class=\"list\">\r\n                    " +
                    "        "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.@__BuildControlListTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            global::System.Web.UI.WebControls.Literal @__ctrl3;
            @__ctrl3 = this.@__BuildControllitList();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The text ends with an opening HTML comment marker, and the text after the grid
            // closes it. Whatever gGridList renders therefore sits inside an HTML comment, and the
            // browser does not display it.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        <!--                            "));
            global::ASP.uc_genericgrid_ascx @__ctrl4;
#line 69 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            @__ctrl4 = this.@__BuildControlgGridList();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the list cell and opens the detail cell. The connector follows immediately,
            // before the detail blockquote.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("-->\r\n                    </blockquote>\r\n                </td>\r\n                <td clas" +
                    "s=\"wdeRecordDetail\">\r\n                    "));
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl5;
#line 73 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            @__ctrl5 = this.@__BuildControlGenericClientServerConnector1();
            @__parser.AddParsedSubObject(@__ctrl5);
            // Opens the boxDiscoverManageInterfaceConf blockquote, which holds DetailsTitle and
            // litEdit.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    <blockquote id=\"boxDiscoverManageInterfaceConf\" cla" +
                    "ss=\"detail\">\r\n                        "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl6;
            @__ctrl6 = this.@__BuildControlDetailsTitle();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            global::System.Web.UI.WebControls.Literal @__ctrl7;
            @__ctrl7 = this.@__BuildControllitEdit();
            @__parser.AddParsedSubObject(@__ctrl7);
            // Closes the detail block and opens the boxTestUtility panel. The heading text comes
            // from testTitle.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    </blockquote>\r\n                    <blockquote id=\"box" +
                    "TestUtility\">\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl8;
#line 82 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            @__ctrl8 = this.@__BuildControltestTitle();
            @__parser.AddParsedSubObject(@__ctrl8);
            // Opens the testSpan element, which wraps testResult. Client code can find the result
            // text by that id.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h5>\r\n                        <div>\r\n                            <span class" +
                    "=\"fbackwarnings\" id=\"testSpan\">\r\n                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl9;
#line 85 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            @__ctrl9 = this.@__BuildControltestResult();
            @__parser.AddParsedSubObject(@__ctrl9);
            // The test button renders right after the result span, inside the same div.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("</span>\r\n                            "));
            global::System.Web.UI.WebControls.Button @__ctrl10;
#line 86 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            @__ctrl10 = this.@__BuildControlbtnTest();
            @__parser.AddParsedSubObject(@__ctrl10);
            // Closes every element opened in the markup above: div, blockquote, cell, row, table
            // and the outer boxDiscoverManageInterface div. Changing the earlier fragments means
            // keeping these closing tags balanced.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </blockquote>\r\n          " +
                    "      </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabmenunetworks_ascx @__BuildControlSubtabMenuNetworks1() {
            global::ASP.uc_subtabmenunetworks_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabmenunetworks_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenunetworks_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabmenunetworks_ascx();
            }
            this.SubtabMenuNetworks1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabMenuNetworks1";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(global::System.Web.UI.Control @__ctrl) {
            global::ASP.uc_subtabmenunetworks_ascx @__ctrl1;
#line 96 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlSubtabMenuNetworks1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            global::ASP.uc_pagetitle_ascx @__ctrl1;
#line 100 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            @__ctrl1 = this.@__BuildControlPageTitle1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.settings_networks_discover_01interfaces_aspx @__ctrl) {
#line 1 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            
#line 1 "GetTelevisPages.aspx"
            
#line default
#line hidden
            
#line 1 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            
#line 2 "GetTelevisPages.aspx"
            
#line default
#line hidden
            
#line 2 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            
#line 2 "GetTelevisPages.aspx"
            
#line default
#line hidden
            
#line 2 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            
#line 3 "GetTelevisPages.aspx"
            
#line default
#line hidden
            
#line 3 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            
#line 4 "GetTelevisPages.aspx"
            
#line default
#line hidden
            
#line 4 "/Settings/Networks_Discover_01Interfaces.aspx"
            
#line default
#line hidden
            // The master page file must be set here, before the control tree is built further. The
            // framework reads it when it creates the master, and changing it later in the
            // lifecycle throws.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // InitializeCulture runs before any content template is registered, so a culture set
            // there is already in effect when the template callbacks build and format their
            // controls.
            this.InitializeCulture();
            // Each placeholder name must match a ContentPlaceHolder ID in WorkingArea.master. A
            // name with no matching placeholder makes the framework reject the page. The builders
            // run only when the master instantiates each template.
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("ContentArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent3));
            this.AddContentTemplate("SubtabsArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent4));
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            // Only whitespace literals are added directly to the page. A page that uses a master
            // page may have no other top-level content outside its templates.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.settings_networks_discover_01interfaces_aspx.@__fileDependencies);
            // Turns on request validation, so form, query string and cookie values are checked for
            // potentially dangerous content when the page first reads them. A failed check throws
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant instead of a value computed at run time. The framework uses
            // this value to identify the page type, so editing it changes that identity.
            return 1801510466;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Entry point for IHttpHandler. It passes the request to the base Page pipeline
            // unchanged. Because the class implements IRequiresSessionState, session state is
            // available with read and write access during that pipeline.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
